/*
 * Handles press and release for one UI control. Its kind is chosen by whichever bool flag is set;
 * flags are checked in order and the first true one wins. The slider, camera, lights and direction
 * press flags are static, so CamInterior can ignore touches while any of them is held through
 * CheckSomethingPressed. RestartPressed clears them.
 */
using UnityEngine;

public class InputController : MonoBehaviour {

    public MainGameplay main;

    public bool slider;
    public bool pause;
    public bool camera;
    public bool lightsSwitch;
    public bool dirchanger;
    public bool horn;
    public bool doors;
    public bool bell;
    public bool pause_btn_resume;
    public bool pause_btn_restart;
    public bool pause_btn_mainmenu;

    /// <summary>
    /// These are shared by every instance, so a press on any control is seen globally.
    /// </summary>
    public static bool sliderPressed, cameraPressed, lights_switchPressed, dirchangerPressed;

    public bool share_fb;
    public bool tutorial_continue;

    void OnPress(bool isDown) {
        if (slider) {
            if (isDown) {
                sliderPressed = true;
            } else {
                // Power is applied when the slider is released, not while it is held.
                main.PowerSlider();
                sliderPressed = false;
            }
        } else if (pause) {
            if (isDown) {
                main.Pause(true);
            }
        } else if (camera) {
            if (isDown) {
                cameraPressed = true;
                // The view switches on press only, while the flag stays set until release.
                main.main_camera.Next();  
            } else {
                cameraPressed = false;
            }
        } else if (lightsSwitch) {
            if(isDown) {
                main.train.SwitchLights();
                lights_switchPressed = true;
            } else {
                lights_switchPressed = false;
            }
        } else if (dirchanger) {
            if(isDown) {
                main.ChangeDirection();
                dirchangerPressed = true;
            } else {
                dirchangerPressed = false;
            }
        } else if (doors) {
            if (isDown) {
                main.train.Doors();
            }
        } else if(horn) {
            // The horn sounds from press until release. The bell below works the same way.
            if(isDown)
                main.train.Horn(true);
            else
                main.train.Horn(false);
        } else if(bell) {
            if(isDown)
                main.train.Bell(true);
            else
                main.train.Bell(false);
        } else if(pause_btn_resume) {
            // isDown is not checked here and in the next three branches, so each acts on both press
            // and release; share_fb posts on press only.
            main.Pause(false);
        } else if(pause_btn_restart) {
            // Sets loadGame and restores normal time scale before loading the scene.
            Level.loadGame = 1;
            Time.timeScale = 1;
            Application.LoadLevel("LoadGameplay");
        } else if(pause_btn_mainmenu) {
            Level.loadGame = 0;
            Application.LoadLevel("LoadGameplay");
        } else if(tutorial_continue) {
            main.ContinueTutorial();
        } else if(share_fb && isDown) {
            // Posts the story on press only.
            FacebookSNS.Instance().PostStoryWithFeedDialog(null, "Train Sim 15", "Android", "FREE DOWNLOAD!", "https://play.google.com/store/apps/details?id=com.examplestudio.trainsimulator2015", "http://www.examplestudio.example/wp-content/uploads/2015/04/icon.png", string.Empty);
        }
    }

    public static void RestartPressed() {
        sliderPressed = cameraPressed = lights_switchPressed = dirchangerPressed = false;
    }

    public static bool CheckSomethingPressed() {
        if (sliderPressed) return true;
        if (cameraPressed) return true;
        if (lights_switchPressed) return true;
        if (dirchangerPressed) return true;
        return false;
    }
}
