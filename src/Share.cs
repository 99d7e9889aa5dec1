/*
 * Shares the current score on Android. It captures a screenshot under the persistent data path,
 * then builds an ACTION_SEND intent that carries the score text and a file URI to that image, and
 * opens the system chooser from the Unity activity. Every Android call goes through JNI wrappers,
 * so this works only in an Android player.
 */
using UnityEngine;
using System.IO;
using Prime31;

public class Share : MonoBehaviour
{    
    private string filename;

    public void shareScore()
    {
        Sounds.manager.GetComponent<Sounds>().PlayOnce(Sounds.manager.GetComponents<AudioSource>()[0]);
		FlurryAnalytics.logEvent("Share");
		
        string shareText = "Koala Keen score: " + SquirrelManager.score + ". market://details?id=seltenix.koalakeen @Seltenix #GooglePlay #gamedev #indiedev #omg #epic ";

        // oki doke, first of all, our filename and screenshot
        string filename = "KoalaKeen.png";
        // A bare file name makes the capture go to persistentDataPath on mobile, which the path
        // built below relies on.
        Application.CaptureScreenshot(filename);

        // now the path where we gotz it
        string path = Path.Combine(Application.persistentDataPath, filename);


        // then the android stuff //

        // intent
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
        AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the intent itself, hence Call with an AndroidJavaObject result
        // type that is ignored.
        intent.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        
        // uri
        AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
        AndroidJavaObject uri = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
        
        // extras
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareText);
        // EXTRA_STREAM carries the image and EXTRA_TEXT the score text; the wildcard type below
        // lets any receiving app be offered.
        intent.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uri);
        
        // type
        intent.Call<AndroidJavaObject>("setType", "*/*");
        
        // currentActivity
        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // UnityPlayer.currentActivity is the running Android activity, which is needed to start
        // the chooser.
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");

        // createChooser wraps the intent so the user picks the target app; the second argument is
        // the chooser title.
        AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject>("createChooser", intent, "SHARE!");
        currentActivity.Call("startActivity", chooser);
    }

}
