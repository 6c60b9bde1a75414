// Stand-in for iText 7's iText.Kernel.Geom.Rectangle (iText is not served here):
// a rectangle in PDF points, origin at the bottom left of the page as in iText.
namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        private readonly float _x;
        private readonly float _y;
        private readonly float _width;
        private readonly float _height;

        public Rectangle(float x, float y, float width, float height)
        {
            _x = x;
            _y = y;
            _width = width;
            _height = height;
        }

        public virtual float GetWidth() => _width;

        internal float GetX() => _x;

        internal float GetY() => _y;

        internal float GetHeight() => _height;
    }
}
