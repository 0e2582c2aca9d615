using Galaxy.Api;
using RSG;
using UnityEngine;

/// <summary>
/// The game's link to GOG Galaxy: one object kept across scenes that signs in when it is created,
/// passes the SDK's answers on every frame and gives access to stats and achievements.
/// </summary>
public class GalaxyManager : MonoBehaviour
{
    private static GalaxyManager instance;

    public static GalaxyManager Instance
    {
        get
        {
            if (instance == null)
            {
                var manager = new GameObject("GalaxyManager");
                DontDestroyOnLoad(manager);
                instance = manager.AddComponent<GalaxyManager>();
            }
            return instance;
        }
    }

    public AuthenticationListener authListener;
    public StatsAndAchievements StatsAndAchievements { get; private set; }

    /// <summary>
    /// Callback resolves once the user is signed in.
    /// </summary>
    public class AuthenticationListener : GlobalAuthListener
    {
        private readonly Promise callback = new Promise();
        public IPromise Callback => callback;

        public override void OnAuthSuccess()
        {
            Debug.Log("Signed in to GOG Galaxy");
            callback.Resolve();
        }
    }

    private void Awake()
    {
        authListener = new AuthenticationListener();
        StatsAndAchievements = new StatsAndAchievements();
        GalaxyInstance.User().SignInGalaxy();
    }

    private void Update()
    {
        GalaxyInstance.ProcessData();
    }

    public bool IsSignedIn(bool log)
    {
        bool signedIn = GalaxyInstance.User().SignedIn();
        if (log)
            Debug.Log("GOG Galaxy signed in: " + signedIn);
        return signedIn;
    }

    private void OnDestroy()
    {
        authListener.Dispose();
        GalaxyInstance.Shutdown();
    }
}
