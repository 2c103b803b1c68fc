/*
 * Saves and loads one player's game state under DATABASE/users/<id> and writes a smaller summary
 * under DATABASE/players/<id>. The id is TEST_USER in test mode, otherwise the signed-in Firebase
 * user. The users path is fixed when the singleton is built. SaveData serializes Game.game whole
 * and, once that write succeeds, SaveMiniData writes the summary; LoadData reads the users node
 * back into Game.Load.
 */
using System;
using Firebase;
using Firebase.Auth;
using Firebase.Database;
using Firebase.Unity.Editor;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

public class FirebaseUsersManager
{
    public interface OnLoadListener
    {
        void OnLoad(bool success);
    }

    private static FirebaseUsersManager _instance;

    private Firebase.Database.DatabaseReference reference;

    /// <summary>
    /// Outside test mode this reads auth.CurrentUser.UserId, so a user must be signed in at the
    /// first GetInstance call. The stored path does not follow later sign-in changes.
    /// </summary>
    private FirebaseUsersManager()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-database.example/");

        FirebaseAuth auth = FirebaseAuth.DefaultInstance;

        if (LoadingController.TEST)
        {
            reference = FirebaseDatabase.DefaultInstance.RootReference.Child(LoadingController.DATABASE).Child("users").Child(LoadingController.TEST_USER);
        }else
        {
            reference = FirebaseDatabase.DefaultInstance.RootReference.Child(LoadingController.DATABASE).Child("users").Child(auth.CurrentUser.UserId);
        }
    }

    public static FirebaseUsersManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FirebaseUsersManager();
        }

        return _instance;
    }

    public DatabaseReference GetReference()
    {
        return reference;
    }

    /// <summary>
    /// Copies five fields of the current game into a MiniPlayer. The write's result is not
    /// observed, and unlike the users path, the id is read again on each call.
    /// </summary>
    public void SaveMiniData()
    {
        MiniPlayer player = new MiniPlayer();

        player.exp = Game.game.player.exp;
        player.gold = Game.game.player.gold;
        player.idUserGooglePlay = Game.game.userIdGooglePlay;
        player.level = Game.game.player.level;
        player.name = Game.game.player.name;

        if (LoadingController.TEST)
        {
            string json = JsonConvert.SerializeObject(player);

            FirebaseDatabase.DefaultInstance.RootReference.Child(LoadingController.DATABASE).Child("players").Child(LoadingController.TEST_USER).SetRawJsonValueAsync(json);

        }else
        {
            FirebaseAuth auth = FirebaseAuth.DefaultInstance;

            string json = JsonConvert.SerializeObject(player);

            FirebaseDatabase.DefaultInstance.RootReference.Child(LoadingController.DATABASE).Child("players").Child(auth.CurrentUser.UserId).SetRawJsonValueAsync(json);
        }
    }

    public void SaveData()
    {
        string json = JsonConvert.SerializeObject(Game.game);

        // The summary is written only once the full save has succeeded.
        reference.SetRawJsonValueAsync(json).ContinueWith(task =>
        {
            if (!task.IsFaulted && !task.IsCanceled)
            {
                SaveMiniData();
            }
        });
    }

    public void LoadData(OnLoadListener listener)
    {
        // No scheduler is passed to ContinueWith, so the listener may be called off the Unity main
        // thread.
        reference.GetValueAsync().ContinueWith(task =>
        {
            if(task.IsFaulted)
            {
                listener.OnLoad(false);
            } else if(task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                string json = snapshot.GetRawJsonValue();

                Debug.Log(json);

                // A missing or empty node is reported as a failed load, so Game.Load never
                // receives empty input.
                if (json == null || json.Equals(string.Empty))
                    listener.OnLoad(false);
                else{
                    Game.Load(json);
                    listener.OnLoad(true);
                }
            }
        });
    }
}
