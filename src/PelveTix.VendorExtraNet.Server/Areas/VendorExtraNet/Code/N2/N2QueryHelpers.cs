/*
 * Builds deferred queries over a CMS storage for published n2 items: either every item below an
 * ancestor, optionally of one type, or a single item by its ID.
 */
using System.Linq;
using PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Models.N2;


namespace PelveTix.VendorExtraNet.Server.Areas.VendorExtraNet.Code.N2;

public interface IN2QueryHelper
{
    IQueryable<n2Item> PublishedItems(int ancestorId, IBaseCmsStorage storage, string itemType = null);
    IQueryable<n2Item> PublishedItem(int itemId, IBaseCmsStorage storage);
}

public class N2QueryHelper : IN2QueryHelper
{
    public N2QueryHelper()
    {

    }

    public IQueryable<n2Item> PublishedItems(int ancestorId, IBaseCmsStorage storage, string itemType = null)
    {
        // Descendants are found by their ancestral trail: ancestorId 5 gives "/5/", which matches
        // "/1/5/9/" but not "/15/". Direct children are also caught by ParentID.
        string ancestralTrailFragment = $"/{ancestorId}/";
        int publishedState = (int)ContentState.Published;

        IQueryable<n2Item> query = storage.n2Item;
        query = query.Where(i => (i.ParentID == ancestorId || i.AncestralTrail.Contains(ancestralTrailFragment))
                    && i.State == publishedState);

        // A null or empty itemType leaves the type unfiltered.
        if (string.IsNullOrEmpty(itemType))
        {
            return query;
        }

        return query.Where(i => i.Type == itemType);
    }

    public IQueryable<n2Item> PublishedItem(int itemId, IBaseCmsStorage storage)
    {
        var publishedState = (int)ContentState.Published;

        IQueryable<n2Item> query = storage.n2Item;
        query = query.Where(i => i.ID == itemId && i.State == publishedState);

        return query;
    }
}
