// Stand-in for iText 7 pdfHTML's iText.Html2pdf.HtmlConverter (iText is not served here): parses the HTML with
// HtmlAgilityPack and turns its visible text into paragraphs (headings larger and bold; p, div, list items and
// other blocks each a paragraph; br a line break) and its tables into Tables (a cell per td/th, colspans kept,
// th bold, tables inside cells flattened to a line per row). script, style, head and elements hidden by an
// inline style or the hidden attribute are skipped; CSS is not applied. Layout happens in Document.Close().
using System.Text;
using System.Text.RegularExpressions;
using HtmlAgilityPack;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;

namespace iText.Html2pdf
{
    public static class HtmlConverter
    {
        /// <summary>
        /// Body text is set at 10 points, smaller than the 12 points pdfHTML uses as its default
        /// font size.
        /// </summary>
        private const float BodyFontSize = 10;

        /// <summary>
        /// The converterProperties argument is never read, whereas pdfHTML takes settings such as
        /// the base URI and fonts from it.
        /// </summary>
        public static Document ConvertToDocument(string html, PdfDocument pdfDocument, ConverterProperties converterProperties)
        {
            var htmlDocument = new HtmlDocument();
            htmlDocument.LoadHtml(html ?? string.Empty);
            var collector = new BlockCollector(false);
            collector.Collect(htmlDocument.DocumentNode);
            collector.Flush(null);

            var document = new Document(pdfDocument);
            foreach (var block in collector.Blocks)
            {
                document.Add(block);
            }

            return document;
        }

        private sealed class BlockCollector
        {
            // HTML collapses ASCII white space only; a no-break space (sv-SE's digit grouping) keeps its words together.
            private static readonly Regex Whitespace = new Regex(@"[ \t\n\f\r]+", RegexOptions.Compiled);

            private static readonly HashSet<string> SkippedElements = new HashSet<string>
            {
                "script", "style", "head", "title", "noscript", "template",
            };

            private static readonly HashSet<string> BlockElements = new HashSet<string>
            {
                "address", "article", "aside", "blockquote", "body", "caption", "center", "dd", "div", "dl", "dt",
                "fieldset", "figcaption", "figure", "footer", "form", "h1", "h2", "h3", "h4", "h5", "h6", "header",
                "hr", "li", "main", "nav", "ol", "p", "pre", "section", "table", "tr", "ul",
            };

            private static readonly Dictionary<string, float> HeadingScales = new Dictionary<string, float>
            {
                ["h1"] = 2f, ["h2"] = 1.5f, ["h3"] = 1.17f, ["h4"] = 1f, ["h5"] = 0.83f, ["h6"] = 0.67f,
            };

            private readonly bool _insideCell;
            private readonly StringBuilder _text = new StringBuilder();

            internal BlockCollector(bool insideCell)
            {
                _insideCell = insideCell;
            }

            internal List<object> Blocks { get; } = new List<object>();

            internal void Collect(HtmlNode node)
            {
                foreach (var child in node.ChildNodes)
                {
                    if (child.NodeType == HtmlNodeType.Text)
                    {
                        // WinAnsi (see FontPrograms) has no minus sign U+2212 (sv-SE's negative sign): a hyphen-minus stands for it.
                        _text.Append(Whitespace.Replace(HtmlEntity.DeEntitize(child.InnerText), " ").Replace('\u2212', '-'));
                    }
                    else if (child.NodeType == HtmlNodeType.Element)
                    {
                        CollectElement(child);
                    }
                }
            }

            internal void Flush(string blockName)
            {
                var lines = _text.ToString().Split('\n').Select(l => Whitespace.Replace(l, " ").Trim()).ToList();
                _text.Clear();
                while (lines.Count > 0 && lines[0].Length == 0)
                {
                    lines.RemoveAt(0);
                }

                while (lines.Count > 0 && lines[^1].Length == 0)
                {
                    lines.RemoveAt(lines.Count - 1);
                }

                if (lines.Count == 0)
                {
                    return;
                }

                var paragraph = new Paragraph(string.Join("\n", lines));
                if (HeadingScales.TryGetValue(blockName ?? string.Empty, out var scale))
                {
                    paragraph.Bold = true;
                    if (!_insideCell)
                    {
                        paragraph.FontSize = BodyFontSize * scale;
                        paragraph.MarginTop = BodyFontSize * scale * 0.5f;
                        paragraph.MarginBottom = BodyFontSize * scale * 0.3f;
                    }
                }
                else if (!_insideCell)
                {
                    paragraph.FontSize = BodyFontSize;
                    paragraph.MarginBottom = blockName == "p" ? BodyFontSize * 0.5f : 0;
                }

                Blocks.Add(paragraph);
            }

            private static bool IsHidden(HtmlNode element) =>
                element.Attributes.Contains("hidden")
                || element.GetAttributeValue("style", string.Empty).Replace(" ", string.Empty)
                    .Contains("display:none", StringComparison.OrdinalIgnoreCase);

            private static int ColSpan(HtmlNode cell) => Math.Max(cell.GetAttributeValue("colspan", 1), 1);

            private void CollectElement(HtmlNode element)
            {
                var name = element.Name;
                if (SkippedElements.Contains(name) || IsHidden(element))
                {
                    return;
                }

                if (name == "br")
                {
                    _text.Append('\n');
                }
                else if (name == "table" && !_insideCell)
                {
                    Flush(null);
                    var caption = element.ChildNodes.FirstOrDefault(n => n.Name == "caption");
                    if (caption != null)
                    {
                        Collect(caption);
                        Flush("caption");
                    }

                    var table = ToTable(element);
                    if (table != null)
                    {
                        Blocks.Add(table);
                    }
                }
                else if (name is "td" or "th")
                {
                    Collect(element);
                    _text.Append(' ');
                }
                else if (BlockElements.Contains(name))
                {
                    Flush(null);
                    if (name == "li")
                    {
                        // Every li gets a bullet character whatever its list type, so items of an
                        // ol are not numbered, whereas pdfHTML numbers ordered lists.
                        _text.Append("\u2022 ");
                    }

                    Collect(element);
                    Flush(name);
                }
                else
                {
                    // Inline elements give only their text: b or strong is not bolded and an img,
                    // having no child nodes, adds nothing, whereas pdfHTML renders both.
                    Collect(element);
                }
            }

            private static Table ToTable(HtmlNode element)
            {
                var rows = element.ChildNodes
                    .SelectMany(n => n.Name is "thead" or "tbody" or "tfoot" ? n.ChildNodes : (IEnumerable<HtmlNode>)new[] { n })
                    .Where(n => n.Name == "tr" && !IsHidden(n))
                    .Select(tr => tr.ChildNodes.Where(n => (n.Name is "td" or "th") && !IsHidden(n)).ToList())
                    .ToList();
                var columns = rows.Select(r => r.Sum(ColSpan)).DefaultIfEmpty(0).Max();
                if (columns == 0)
                {
                    return null;
                }

                var table = new Table(columns).SetFontSize(BodyFontSize).SetMarginTop(4);
                table.MarginBottom = 8;
                foreach (var row in rows)
                {
                    table.StartNewRow();
                    foreach (var htmlCell in row)
                    {
                        var collector = new BlockCollector(true);
                        collector.Collect(htmlCell);
                        collector.Flush(null);
                        // The rowspan attribute is not read, so each cell spans a single row,
                        // whereas pdfHTML honours rowspan.
                        var cell = new Cell(1, ColSpan(htmlCell));
                        foreach (var paragraph in collector.Blocks.Cast<Paragraph>())
                        {
                            paragraph.Bold |= htmlCell.Name == "th";
                            cell.Add(paragraph);
                        }

                        table.AddCell(cell);
                    }
                }

                return table;
            }
        }
    }
}
