/*
 * Turns a menu button click into one action, chosen by which public flag is ticked in the
 * Inspector. OnClick tests the flags in one fixed else-if chain, so only the first true flag in
 * that order runs, even if a button has several ticked. The actions go to the linked MainMenu
 * (panels, camera, weather, vehicle chooser), Options or MapChooser. Others write to the static
 * Level store, start GoogleIAB purchases, call the GoogleGPGS and FacebookSNS singletons, or open
 * pages with Application.OpenURL.
 */
using UnityEngine;

public class MainMenu_Buttons : MonoBehaviour
{
    /// <summary>
    /// Scene references used by the handlers; each must be assigned for the flags that use it, e.g.
    /// mapChooser for next_map and prev_map, or that click throws a NullReferenceException.
    /// </summary>
    public MainMenu mainMenu;   
    public Options options;
    public MapChooser mapChooser;   
    
    //============================
    
    public bool back;
    public bool rate;
    public bool personal;
    public bool marfar;
    public bool quit;    
    public bool share_fb;   
    public bool share_google;  
    public bool login_fb;   
    public bool like_fb;
    public bool multiplayer;
    public bool start;
    public bool settings;
    public bool about;
    public bool stats;   
    public bool tweet;    
    public bool achievements;    
    public bool leaderboards;
    public bool remove_ads; 
    public bool settings_metrics_left;
    public bool settings_metrics_right;    
    public bool settings_engine;
    public bool settings_transmission_left;
    public bool settings_transmission_right;
    public bool settings_steeringmode_left;
    public bool settings_steeringmode_right;    
    public bool login_google;    
    public bool next_map;
    public bool prev_map;    
    public bool next_bus;
    public bool prev_bus;
    public bool select_bus;
    public bool purchase_bus;
    public bool purchase_all_busses;
    public bool share_unlock_bus;    
    public bool bus_info;
    public bool bus_info_close;    
    public bool weather_day;
    public bool weather_night;
    public bool weather_clear;
    public bool weather_rain;
    public bool weather_snow;
    public bool weather_fog;    
    public bool freeride_map0;
    public bool freeride_map1;
    public bool freeride_map2;
    public bool freeride_map3;    
    public bool about_site;
    public bool about_forum;
    public bool about_fb;
    public bool about_google;
    public bool about_twitter;    
    public bool view_scores;
    public bool submit_scores;    
    public bool multiplayer_invite;
    public bool multiplayer_showInbox;
            
    /// <summary>
    /// NGUI sends OnClick to this object on click; the chain's order decides which action wins when
    /// more than one flag is set.
    /// </summary>
    void OnClick()
    {           
        if (back)
        {
            mainMenu.Back();
        }
        else if (personal)
        {
            // personal and marfar differ only in the Level.freight value stored, 0 or 1; both then
            // show panel 4 and switch the camera.
            Level.freight = 0;
            mainMenu.SetPanel(4); //multiplayer panel
            mainMenu.SwitchCamera();
        }
        else if (marfar)
        {
            Level.freight = 1;
            mainMenu.SetPanel(4); //multiplayer panel
            mainMenu.SwitchCamera();
        }
        else if (start)
        {              
            mainMenu.StartGame();  
        }
        else if (rate)
        {
            // Opens the store page, stores the rated flag as 1 in Level, then calls Back.
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015");
            Level.SetGameRated(1);
            mainMenu.Back(); 
        }
        else if (multiplayer)
        { 
            mainMenu.SetPanel(4);
            mainMenu.SwitchCamera();
        }
        else if (stats)
        {
           mainMenu.SetPanel(1);
        }
        else if (achievements)
        {
            // A signed-out click only starts a login; nothing here shows achievements once it
            // finishes, so the user has to click again.
            if (GoogleGPGS.Instance().IsUserLoggedIn())
            {
               GoogleGPGS.Instance().ShowAchievements();
            }
            else
            {
               GoogleGPGS.Instance().Login();
            }
        }
        else if (settings)
        {
            mainMenu.SetPanel(3);         
        }
        else if (about)
        {
            mainMenu.SetPanel(2);  
        }
        else if (quit)
        {
            Application.Quit();
        }
        else if (leaderboards)
        {
           // Leaderboards opens panel 1, the same panel as stats.
           mainMenu.SetPanel(1);
        }
        else if (select_bus)
        {
           // Saves the previewed vehicle through SelectVehicle before moving to panel 5.
           mainMenu.vehChooser.SelectVehicle();
           mainMenu.SetPanel(5);
        }
        else if (prev_bus)
        {
           mainMenu.vehChooser.ChangeVehicle(false);
        }
        else if (next_bus)
        {
           mainMenu.vehChooser.ChangeVehicle(true);
        }  
        else if (share_unlock_bus) 
        {
           // The feed dialog is opened and FbSharedToUnlock runs straight after it, with no result
           // from the post checked in between.
           FacebookSNS.Instance().PostStoryWithFeedDialog(null,"Train Sim 15", "Android", "FREE DOWNLOAD!", "https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015", "http://www.selvonex.com/wp-content/uploads/2015/04/icon.png","");
           mainMenu.vehChooser.FbSharedToUnlock();                       
        }
        else if (purchase_bus)
        { 
            // The product id is "train" plus the chooser's index, e.g. vehicle 3 buys "train3".
            GoogleIAB.Instance().Purchase("train"+mainMenu.vehChooser.currVehicle);            
        }
        else if (purchase_all_busses)
        { 
            GoogleIAB.Instance().Purchase("unlocktrains");            
        }
        else if (remove_ads)
        { 
            GoogleIAB.Instance().Purchase("ads");            
        }
        else if (next_map)
        {
            mapChooser.NextMap();             
        }
        else if (prev_map)
        {
            mapChooser.PrevMap();           
        }
        else if (settings_metrics_left)
        {
            // Either arrow gives the same toggle; see Options.ChangeMetrics.
            options.ChangeMetrics(false);
        }
        else if (settings_metrics_right)
        {
            options.ChangeMetrics(true);
        } 
        else if (tweet)
        {
            Application.OpenURL("https://twitter.com/home?status=https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015"); 
        }
        else if (weather_day)
        {
            // Day passes 0 and night passes 1 to DayNight; the weather flags pass 0 to 3 to
            // WeatherChange in the order clear, rain, snow, fog.
            mainMenu.DayNight(0);
        }
        else if (weather_night)
        {
            mainMenu.DayNight(1);
        }
        else if (weather_clear)
        {
            mainMenu.WeatherChange(0);    
        }
        else if (weather_rain)
        {
            mainMenu.WeatherChange(1);   
        }
        else if (weather_snow)
        {
            mainMenu.WeatherChange(2);   
        }
        else if (weather_fog)
        {
            mainMenu.WeatherChange(3);   
        }
        else if (freeride_map0)
        {
            // Each free-ride button sets Level.map and Level.loadGame = 1, then loads the
            // LoadGameplay scene. The button suffix is not the stored map index: map0 gives 1,
            // map1 gives 2, map2 gives 0, map3 gives 4.
            Level.map = 1;
            Level.loadGame = 1;
            Application.LoadLevel ("LoadGameplay");  
        }
        else if (freeride_map1)
        {
            Level.map = 2;
            Level.loadGame = 1;
            Application.LoadLevel ("LoadGameplay");  
        }
        else if (freeride_map2)
        {
            Level.map = 0;
            Level.loadGame = 1;
            Application.LoadLevel ("LoadGameplay");  
        }
        else if (freeride_map3)
        {
            Level.map = 4;
            Level.loadGame = 1;
            Application.LoadLevel ("LoadGameplay");  
        }
        else if (about_site)
        {
            Application.OpenURL("http://www.selvonex.com/");
        }
        else if (about_forum)
        {
            Application.OpenURL("http://www.selvonex.com/forum/");
        }
        else if (about_fb)
        {
            Application.OpenURL("https://www.facebook.com/pages/Selvonex-Software/590319171002548");
        }
        else if (about_google)
        {
            Application.OpenURL("https://plus.google.com/+Selvonex/posts");
        }
        else if (about_twitter)
        {
            Application.OpenURL("http://www.twitter.com/ovilexsoftware");
        }
        else if (view_scores)
        {
            // Same pattern as achievements: a signed-out click only starts a login.
            if (GoogleGPGS.Instance().IsUserLoggedIn())
            {
               GoogleGPGS.Instance().ShowAllLeaderboards();
            }
            else
            {
               GoogleGPGS.Instance().Login();
            }
        }
        else if (submit_scores)
        {
             // Total XP is read before the login check but is submitted only when signed in; a
             // signed-out click just starts a login.
             long totalScore = Level.GetTotalXP();
             if (GoogleGPGS.Instance().IsUserLoggedIn())
             {
                 GoogleGPGS.Instance().SubmitScore("YOUR_LEADERBOARD_ID", totalScore);
             }
             else
             {
                 GoogleGPGS.Instance().Login();
             }
        } 
        else if (share_fb)
        {
            // When the stored Facebook login flag is 1, the in-app feed dialog is used; any other
            // value opens the web sharer page in a browser.
            if (Level.GetFbLogin() == 1)
            {
               FacebookSNS.Instance().PostStoryWithFeedDialog(null,"Train Sim 15", "Android", "FREE DOWNLOAD!", "https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015", "http://www.selvonex.com/wp-content/uploads/2015/04/icon.png","");           
            }
            else
            {
              Application.OpenURL("https://www.facebook.com/sharer/sharer.php?u=https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015");           
            }
        }
        else if (share_google)
        {
            Application.OpenURL("https://plus.google.com/share?url=https://play.google.com/store/apps/details?id=com.selvonex.trainsimulator2015");  
        }    
        
        else if (login_fb)
        {
           FacebookSNS.Instance().Login();
        }
        else if (like_fb)
        {
           // The liked flag is stored as 1 right after LikePage is called, with no result checked.
           FacebookSNS.Instance().LikePage("590319171002548"); 
           Level.SetFbLiked(1);
        }
        else if (login_google)
        {
            GoogleGPGS.Instance().Login();            
        }
        else if (multiplayer_invite)
        {
        }
        else if (multiplayer_showInbox)
        {
        }
      
    }
}
