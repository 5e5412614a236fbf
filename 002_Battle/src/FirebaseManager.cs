/*
 * Keeps one scene instance as a static singleton behind static Firebase calls.
 * CheckAndFixDependenciesAsync enables analytics collection and messaging token registration, then
 * invokes the caller's callback only when Firebase reports dependencies available; otherwise it
 * logs an error.
 */
using UnityEngine;
using Firebase;

public class FirebaseManager : MonoBehaviour
{
    private static FirebaseManager _firebaseManager;
    private System.Action _callbackCheckAndFixDependenciesAsync;

    void Awake()
    {
        // The first instance to wake becomes the singleton; later ones destroy only this
        // component, not their GameObject.
        if(_firebaseManager == null)    
            _firebaseManager = gameObject.GetComponent<FirebaseManager>();
        else    
            Destroy(this);
    }

    void OnDestroy()
    {
        // Only the registered instance clears the static, so destroying a duplicate leaves the
        // singleton in place.
        if(_firebaseManager == this)
            _firebaseManager = null;
    }

    public static void CheckAndFixDependenciesAsync(System.Action callbackCheckAndFixDependenciesAsync)
    {
        // Needs an awake instance, else _firebaseManager is null here. A later call replaces the
        // callback that an earlier pending check will invoke.
        _firebaseManager._callbackCheckAndFixDependenciesAsync = callbackCheckAndFixDependenciesAsync;
        _firebaseManager.InitializeFirebase();

        Debug.Log("FirebaseManager CheckAndFixDependenciesAsync Start");
        // ContinueWith without a scheduler argument can run the continuation, and so the callback,
        // off Unity's main thread.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;
            if (dependencyStatus == DependencyStatus.Available)
            {
                Debug.Log("FirebaseManager InitializeFirebase End");
                if (_firebaseManager._callbackCheckAndFixDependenciesAsync != null)
                    _firebaseManager._callbackCheckAndFixDependenciesAsync();
            }
            else
            {
                Debug.LogError(
                  "Could not resolve all Firebase dependencies: " + dependencyStatus);
            }
        });
    }

    const int kMaxLogSize = 16382;
    string logText = "";

    void Start()
    {
    }

    void InitializeFirebase()
    {
        Debug.Log("Enabling data collection.");
        Firebase.Analytics.FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        Firebase.Messaging.FirebaseMessaging.TokenRegistrationOnInitEnabled = true;
    }

    public static void LogEvent(string eventName)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(eventName);
        Debug.Log("Logged " + eventName);
    }
}
