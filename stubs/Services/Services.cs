// Stand-ins for the Facebook, Google Play Games and Google billing plugins: plain stand-ins with
// only the members the project calls. They print what they are asked through Engine.Log.
using UnityEngine;

public class FacebookSNS
{
    static FacebookSNS instance = new FacebookSNS();
    public static FacebookSNS Instance() { return instance; }

    /// <summary>Prints the story; onDone is never called, as no dialog is shown.</summary>
    public void PostStoryWithFeedDialog(System.Action onDone, string name, string caption, string description, string link, string picture, string actionLink)
    {
        Engine.Log("Facebook: post story \"" + name + "\", " + caption + ", " + description + ", " + link + ", " + picture + ", " + actionLink);
    }

    public void Login() { Engine.Log("Facebook: login"); }
    public void LikePage(string id) { Engine.Log("Facebook: like page " + id); }
}

public class GoogleGPGS
{
    static GoogleGPGS instance = new GoogleGPGS();
    public static GoogleGPGS Instance() { return instance; }

    bool loggedIn;

    public bool IsUserLoggedIn() { return loggedIn; }

    /// <summary>Signs in locally at once.</summary>
    public void Login()
    {
        Engine.Log("Google Play Games: login");
        loggedIn = true;
    }

    public void ShowAchievements() { Engine.Log("Google Play Games: show achievements"); }
    public void ShowAllLeaderboards() { Engine.Log("Google Play Games: show leaderboards"); }
    public void SubmitScore(string id, long score) { Engine.Log("Google Play Games: submit score " + score + " to " + id); }
}

public class GoogleIAB
{
    static GoogleIAB instance = new GoogleIAB();
    public static GoogleIAB Instance() { return instance; }

    /// <summary>When true (tests only), purchases complete; otherwise the store answers unpaid.</summary>
    public bool pays;
    public System.Action<string> onPurchaseCompleted;

    public void Purchase(string sku)
    {
        Engine.Log("Google billing: purchase " + sku + (pays ? "" : ", not paid"));
        if (pays && onPurchaseCompleted != null)
        {
            onPurchaseCompleted(sku);
        }
    }
}
