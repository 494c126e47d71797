/*
 * Xunit tests for the horizontal and vertical grids: each builds a 20-item grid under an inactive
 * viewport, records which index every item view shows, and drags it by repeated OnDrag calls.
 * Shown walks the content's active children and asserts each one's place, so layout, recycling and
 * clamping at both ends are checked together. The third test redirects standard error, where
 * Debug.LogError writes here, to count the logged constraint errors.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Items = System.Collections.Generic.Dictionary<UnityEngine.RectTransform, int>;

public class DataGridTests
{
    // A grid of 20 items, filled once; items holds every item view created with the index it shows.
    static T NewGrid<T>(Vector2 viewSize, Vector2 itemSize, Items items, GridLayoutGroup.Constraint? constraint = null) where T : DataGrid, new()
    {
        GameObject view = Host.Inactive("viewport");
        GameObject content = Host.Inactive("content", view.transform);
        // Content is active but its parent is not, so nothing under the viewport wakes until
        // view.SetActive.
        content.SetActive(true);
        if (constraint != null)
        {
            content.AddComponent<GridLayoutGroup>().constraint = constraint.Value;
        }
        T grid = view.AddComponent<T>();
        grid.viewport = (RectTransform)view.transform;
        grid.viewport.sizeDelta = viewSize;
        grid.content = (RectTransform)content.transform;
        // Spacing 10 makes each slot the item size plus 10: 50 + 10 = 60 across, 30 + 10 = 40
        // down.
        grid.contentSpacing = 10;
        grid.totalCount = 20;
        grid.createItem = delegate
        {
            RectTransform item = (RectTransform)new GameObject("item").transform;
            item.sizeDelta = itemSize;
            return item;
        };
        // A recycled view overwrites its entry, so items.Count is the number of views ever
        // created.
        grid.renderItem = delegate (RectTransform item, int index) { items[item] = index; };
        view.SetActive(true);
        grid.Refill();
        return grid;
    }

    // The shown items' indices, each checked to sit in the viewport at index times step less scroll.
    static int[] Shown(DataGrid grid, Items items, float step, float scroll, bool vertical)
    {
        List<int> shown = new List<int>();
        for (int i = 0; i < grid.content.childCount; i++)
        {
            RectTransform item = (RectTransform)grid.content.GetChild(i);
            if (item.gameObject.activeSelf)
            {
                int index = items[item];
                Vector2 place = grid.content.anchoredPosition + item.anchoredPosition;
                // The vertical grid runs downward, so y is negated: index 3 with step 40 and no
                // scroll sits at y = -120.
                Assert.Equal(index * step - scroll, vertical ? -place.y : place.x);
                shown.Add(index);
            }
        }
        shown.Sort();
        return shown.ToArray();
    }

    static void Drag(DataGrid grid, float dx, float dy, int times)
    {
        for (int i = 0; i < times; i++)
        {
            grid.OnDrag(Host.Pointer(dx, dy));
        }
    }

    [Fact]
    public void HorizontalGridRecyclesItemsAndStopsAtBothEnds()
    {
        Items items = new Items();
        GUIHorizontalDataGrid grid = NewGrid<GUIHorizontalDataGrid>(new Vector2(200, 50), new Vector2(50, 40), items);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid, items, 60, 0, false));
        // 25 drags of 50 would scroll 1250, but 20 slots of 60 make 1200 of content in a 200 view,
        // so the scroll stops at 1000.
        Drag(grid, -50, 0, 25);
        Assert.Equal(new[] { 16, 17, 18, 19 }, Shown(grid, items, 60, 1000, false));
        Drag(grid, 50, 0, 25);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid, items, 60, 0, false));
        // No more views than the viewport and the threshold of 100 on both sides hold.
        Assert.InRange(items.Count, 4, (200 + 2 * 100) / 60 + 1);
    }

    [Fact]
    public void VerticalGridRecyclesItemsAndStopsAtBothEnds()
    {
        Items items = new Items();
        GUIVerticalDataGrid grid = NewGrid<GUIVerticalDataGrid>(new Vector2(50, 200), new Vector2(40, 30), items);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Shown(grid, items, 40, 0, true));
        // 15 drags of 50 would scroll 750; 20 slots of 40 in a 200 view stop it at 800 - 200 =
        // 600.
        Drag(grid, 0, 50, 15);
        Assert.Equal(new[] { 14, 15, 16, 17, 18, 19 }, Shown(grid, items, 40, 600, true));
        Drag(grid, 0, -50, 15);
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, Shown(grid, items, 40, 0, true));
        // Integer division allows at most 400 / 40 + 1 = 11 views.
        Assert.InRange(items.Count, 6, (200 + 2 * 100) / 40 + 1);
    }

    [Fact]
    public void WrongGridLayoutConstraintIsLoggedAndTheGridStillWorks()
    {
        StringWriter log = new StringWriter();
        TextWriter error = System.Console.Error;
        System.Console.SetError(log);
        Items items = new Items();
        DataGrid grid = NewGrid<GUIHorizontalDataGrid>(new Vector2(200, 50), new Vector2(50, 40), items, GridLayoutGroup.Constraint.FixedColumnCount);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid, items, 60, 0, false));
        NewGrid<GUIVerticalDataGrid>(new Vector2(50, 200), new Vector2(40, 30), items, GridLayoutGroup.Constraint.FixedRowCount);
        System.Console.SetError(error);
        // Splitting on the message gives one piece more than its occurrences, so the check asks
        // for exactly two logged messages.
        Assert.Equal(2, log.ToString().Split("unsupported GridLayoutGroup constraint").Length - 1);
    }
}
