using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// A scroll view that keeps alive only the items near its viewport, and recycles them as the
    /// user drags. Along the axis the viewport runs from 0 to directionSign times its size, and the
    /// content from its anchoredPosition over directionSign times the shown items' sizes.
    /// </summary>
    public abstract class DataGrid : UIBehaviour, IDragHandler
    {
        public delegate RectTransform CreateItemHandler();

        public delegate void RenderItemHandler(RectTransform item, int index);

        public RectTransform content;
        public RectTransform viewport;
        public float contentSpacing;
        public int totalCount;
        public CreateItemHandler createItem;
        public RenderItemHandler renderItem;

        protected float threshold = 100;
        protected int directionSign;

        private int mStartIndex;
        private List<RectTransform> mItems = new List<RectTransform>();
        private Stack<RectTransform> mPool = new Stack<RectTransform>();

        protected abstract float GetSize(RectTransform item);

        protected abstract float GetDimension(Vector2 vector);

        /// <summary>
        /// The move of the content that keeps the shown items in place when an item of this size
        /// is added at the start.
        /// </summary>
        protected abstract Vector2 GetVector(float value);

        protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

        public void Refill()
        {
            while (mItems.Count > 0)
            {
                DeleteItemAtEnd();
            }
            mStartIndex = 0;
            content.anchoredPosition = GetVector(0);
            Fill();
        }

        public void OnDrag(PointerEventData eventData)
        {
            content.anchoredPosition += Along(GetDimension(eventData.delta));
            Fill();
            // Neither end of the list is pulled inside the viewport, and short content stays at its
            // start.
            float lead = directionSign * GetDimension(content.anchoredPosition);
            float viewSize = GetDimension(viewport.sizeDelta);
            float contentSize = GetContentSize();
            if (mStartIndex + mItems.Count >= totalCount && lead + contentSize < viewSize)
            {
                lead = viewSize - contentSize;
            }
            if (mStartIndex == 0 && lead > 0)
            {
                lead = 0;
            }
            content.anchoredPosition = Along(directionSign * lead);
            Fill();
        }

        protected float NewItemAtStart()
        {
            if (mStartIndex <= 0)
            {
                return 0;
            }
            mStartIndex--;
            RectTransform item = NewItem(mStartIndex);
            mItems.Insert(0, item);
            float size = GetSize(item);
            content.anchoredPosition += GetVector(size);
            return size;
        }

        protected float NewItemAtEnd()
        {
            int index = mStartIndex + mItems.Count;
            if (index >= totalCount)
            {
                return 0;
            }
            RectTransform item = NewItem(index);
            mItems.Add(item);
            return GetSize(item);
        }

        protected float DeleteItemAtStart()
        {
            if (mItems.Count == 0)
            {
                return 0;
            }
            float size = DeleteItem(0);
            mStartIndex++;
            content.anchoredPosition -= GetVector(size);
            return size;
        }

        protected float DeleteItemAtEnd()
        {
            if (mItems.Count == 0)
            {
                return 0;
            }
            return DeleteItem(mItems.Count - 1);
        }

        private RectTransform NewItem(int index)
        {
            RectTransform item = mPool.Count > 0 ? mPool.Pop() : createItem();
            item.SetParent(content);
            GameUtility.SetActiveSelf(item.gameObject, true);
            renderItem(item, index);
            return item;
        }

        private float DeleteItem(int position)
        {
            RectTransform item = mItems[position];
            mItems.RemoveAt(position);
            GameUtility.SetActiveSelf(item.gameObject, false);
            mPool.Push(item);
            return GetSize(item);
        }

        /// <summary>
        /// Adds and deletes items until the viewport is covered, then lays the shown items out one
        /// after another from the content's start.
        /// </summary>
        private void Fill()
        {
            while (UpdateItems(GetBounds(0, GetDimension(viewport.sizeDelta)), GetBounds(GetDimension(content.anchoredPosition), GetContentSize())))
            {
            }
            float offset = 0;
            foreach (RectTransform item in mItems)
            {
                item.anchoredPosition = GetVector(-offset);
                offset += GetSize(item);
            }
        }

        private float GetContentSize()
        {
            float size = 0;
            foreach (RectTransform item in mItems)
            {
                size += GetSize(item);
            }
            return size;
        }

        /// <summary>
        /// The vector whose axis component is value.
        /// </summary>
        private Vector2 Along(float value)
        {
            return GetVector(-directionSign * value);
        }

        /// <summary>
        /// The bounds of the span that starts at lead and runs size along the grid's direction.
        /// </summary>
        private Bounds GetBounds(float lead, float size)
        {
            Vector2 start = Along(lead);
            Vector2 end = Along(lead + directionSign * size);
            return directionSign > 0 ? new Bounds { min = start, max = end } : new Bounds { min = end, max = start };
        }
    }
}
