using UnityEngine;

/// <summary>
/// Opens one Menu at a time.
/// </summary>
public class MenuManager : MonoBehaviour
{
    Menu currentMenu;

    public void ShowMenu(GameObject menu)
    {
        if (currentMenu != null)
        {
            currentMenu.IsOpen = false;
        }

        menu.SetActive(true);
        currentMenu = menu.GetComponent<Menu>();
        currentMenu.IsOpen = true;
    }
}
