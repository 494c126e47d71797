/*
 * Specializes DataGrid for vertical scrolling: items are measured by preferred height plus spacing
 * and vectors are read on the y axis. UpdateItems adds or removes items at the bottom (end) and
 * the top (start) of the content as the viewport moves. Awake sets the direction sign to -1 and
 * logs an error unless a GridLayoutGroup on the content is constrained by column count.
 */
using UnityEngine;



namespace UnityEngine.UI
{
    /// <summary>
    /// Vertical scroll rect.
    /// </summary>
    [AddComponentMenu("GUI/VerticalDataGrid")]
    public class GUIVerticalDataGrid : DataGrid
    {
        protected override float GetSize(RectTransform item)
        {
            return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = -1;
            GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                GLogger.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // Unlike the horizontal grid, adding allows one unit of slack: an item is added at the
            // end once the view bottom is less than 1 unit above the content bottom, or below it.
            if (viewBounds.min.y < contentBounds.min.y + 1)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // adjust threshold according to item size
                    if (threshold < size)
                    {
                        threshold = size * 1.1f; // for safety, add more threshold
                    }

                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                // Removal at the end happens only once the content reaches more than the threshold
                // below the view, and each added item can widen that margin.
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }
            // The top mirrors the bottom: a view top within 1 unit of the content top adds at the
            // start, and content more than the threshold above the view removes from it.
            if (viewBounds.max.y > contentBounds.max.y - 1)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    // adjust threshold according to item size
                    if (threshold < size)
                    {
                        threshold = size * 1.1f; // for safety, add more threshold
                    }

                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
            return changed;
        }
    }
}
