using UnityEngine;

/// <summary>
/// Menu scene controller. Panels: 0 main, 1 stats/leaderboards, 2 about, 3 settings, 4 garage,
/// 5 map/weather/start.
/// </summary>
public class MainMenu : MonoBehaviour
{
    public VehicleChooser vehChooser;
    public GameObject[] panels;
    public GameObject menu_camera;
    public GameObject garage_camera;

    private int current_panel;
    private int previous_panel;

    void Start()
    {
        SetPanel(0);
        // Assigned, not added, so a reloaded menu replaces the previous scene's handler.
        GoogleIAB.Instance().onPurchaseCompleted = OnPurchaseCompleted;
    }

    public void SetPanel(int i)
    {
        previous_panel = current_panel;
        current_panel = i;
        for (int p = 0; p < panels.Length; p++)
        {
            panels[p].SetActive(p == i);
        }
    }

    /// <summary>
    /// Returns to the remembered panel, which then becomes 0: from 5 Back goes to 4, then to 0.
    /// </summary>
    public void Back()
    {
        int from = current_panel;
        SetPanel(previous_panel);
        if (from == 4 && current_panel == 0)
        {
            SwitchCamera();
        }
        previous_panel = 0;
    }

    public void SwitchCamera()
    {
        bool to_garage = menu_camera.activeSelf;
        menu_camera.SetActive(!to_garage);
        garage_camera.SetActive(to_garage);
    }

    public void StartGame()
    {
        Level.loadGame = 1;
        Application.LoadLevel("LoadGameplay");
    }

    public void DayNight(int i)
    {
        Level.night = i;
    }

    public void WeatherChange(int i)
    {
        Level.weather = i;
    }

    /// <summary>
    /// "train" + index unlocks that vehicle, "unlocktrains" unlocks 0..11, "ads" changes nothing.
    /// </summary>
    public void OnPurchaseCompleted(string sku)
    {
        if (sku == "unlocktrains")
        {
            for (int v = 0; v < 12; v++)
            {
                Level.SetPurchasedVehicle(v, 1);
            }
            vehChooser.UpdateGUIPurchasedVehicle();
        }
        else if (sku.StartsWith("train"))
        {
            Level.SetPurchasedVehicle(int.Parse(sku.Substring(5)), 1);
            vehChooser.UpdateGUIPurchasedVehicle();
        }
    }
}
