using UnityEngine;

public static class GameUtility
{
    /// <summary>
    /// Shows or hides the object, touching it only when its state changes.
    /// </summary>
    public static void SetActiveSelf(GameObject go, bool active)
    {
        if (go.activeSelf != active)
        {
            go.SetActive(active);
        }
    }
}
