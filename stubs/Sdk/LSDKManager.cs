// Plain stand-in for the platform SDK: exiting the game quits the application.
using UnityEngine;

public class LSDKManager
{
    public static readonly LSDKManager Instance = new LSDKManager();

    public PlatformSDK sdkInstance = new PlatformSDK();

    public class PlatformSDK
    {
        public void ExitGame() { Application.Quit(); }
    }
}
