/*
 * Specializes DataGrid for horizontal scrolling: items are measured by preferred width plus
 * spacing and vectors are read on the x axis. Each UpdateItems call adds or removes items at
 * either edge so the content stays just wider than the viewport. Awake sets the direction sign to
 * +1 and logs an error if the content's GridLayoutGroup is not constrained by row count.
 */
using UnityEngine;



namespace UnityEngine.UI
{
    /// <summary>
    /// Horizontal scroll rect.
    /// </summary>
    [AddComponentMenu("GUI/HorizontalDataGrid")]
    public class GUIHorizontalDataGrid : DataGrid
    {
        protected override float GetSize(RectTransform item)
        {
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        }

        protected override float GetDimension(Vector2 vector)
        {
            return vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            // The x offset is negated here, whereas the vertical grid returns its y value
            // unchanged.
            return new Vector2(-value, 0);
        }

        protected override void Awake()
        {
            base.Awake();
            directionSign = +1;
            GridLayoutGroup grid = content.GetComponent<GridLayoutGroup>();
            if (grid != null && grid.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                GLogger.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            if (viewBounds.max.x > contentBounds.max.x)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    // The threshold grows to 1.1 times the largest added item. For example, adding
                    // a 100-wide item with a threshold of 50 raises it to 110. Deleting that item
                    // later still leaves the content past the view edge, so the item is not added
                    // straight back.
                    if (threshold < size)
                    {
                        threshold = size * 1.1f; // for safety, add more threshold
                    }

                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            // The left edge mirrors the right: a gap before the content adds an item at the start,
            // and content reaching more than the threshold past the view removes one.
            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f; // for safety, add more threshold
                    }

                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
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
