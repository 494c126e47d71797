/*
 * Closes the IBaseUI component on targetPanel when clicked. The component is looked up on the
 * first click and then cached.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class GUICloseButton : MonoBehaviour, IPointerClickHandler
{
    public GameObject targetPanel;

    private IBaseUI panel;

    public void OnPointerClick(PointerEventData eventData)
    {
        if (panel != null)
        {
            panel.CloseUI();
        }
        else
        {
            if (targetPanel != null)
            {
                if (panel == null)
                {
                    // If targetPanel has no IBaseUI, nothing is cached and the lookup repeats on
                    // every click.
                    panel = (IBaseUI)targetPanel.GetComponent(typeof(IBaseUI));
                }
                if (panel != null){
                    panel.CloseUI();
                }
            }
        }
        
    }

}
