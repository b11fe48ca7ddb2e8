// Stand-in for UnityEngine.UI's layout (LayoutRebuilder, VerticalLayoutGroup): children are stacked from the top.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>
    /// Only vertical stacking is done: there is no padding, spacing, alignment or horizontal pass,
    /// child sizes are read and never set, and the group's own height becomes the sum of its active
    /// children's heights.
    /// </summary>
    public abstract class LayoutGroup : UIBehaviour
    {
        public float preferredHeight { get; protected set; }
        public abstract void CalculateLayoutInputVertical();
        public abstract void SetLayoutVertical();
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
        public override void CalculateLayoutInputVertical()
        {
            float y = 0f;
            foreach (RectTransform rt in LaidOutChildren()) y += rt.rect.height;
            preferredHeight = y;
        }

        public override void SetLayoutVertical()
        {
            float y = 0f;
            foreach (RectTransform rt in LaidOutChildren())
            {
                float height = rt.rect.height;
                rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -y - height * (1f - rt.pivot.y));
                y += height;
            }
            if (transform is RectTransform self) self.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, preferredHeight);
        }

        private List<RectTransform> LaidOutChildren()
        {
            List<RectTransform> children = new List<RectTransform>();
            foreach (Transform child in transform)
                if (child is RectTransform rt && child.gameObject.activeSelf) children.Add(rt);
            return children;
        }
    }

    public static class LayoutRebuilder
    {
        // Lays out the innermost groups first, so each group sees its children's final sizes.
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
            if (layoutRoot == null) return;
            LayoutGroup[] groups = layoutRoot.GetComponentsInChildren<LayoutGroup>();
            for (int i = groups.Length - 1; i >= 0; i--)
                if (groups[i].IsActive())
                {
                    groups[i].CalculateLayoutInputVertical();
                    groups[i].SetLayoutVertical();
                }
        }
    }
}
