/*
 * Fetches the "minions" node from the Firebase Realtime Database and rebuilds LoadManager's shared
 * list as typed Entity objects from it, then reports the outcome through an OnLoadListener. A
 * lazily created singleton holds a reference to that node, but LoadMinions builds its own
 * reference to the same path on each call. The reply is processed on the caller's synchronization
 * context, so LoadMinions must be called from a thread that has one.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Firebase;
using Firebase.Database;
using Firebase.Unity.Editor;
using Newtonsoft.Json;
using UnityEngine;
using Random = UnityEngine.Random;

public class FirebaseEntityManager
{
    /// <summary>
    /// OnLoad(true) comes after the list has been refilled, and OnLoad(false) when the database
    /// read faults.
    /// </summary>
    public interface OnLoadListener
    {
        void OnLoad(bool success);
    }

    private static FirebaseEntityManager _instance;

    private DatabaseReference reference;

    /// <summary>
    /// Private, so instances come only from GetInstance; the editor URL is set before the database
    /// is first touched.
    /// </summary>
    private FirebaseEntityManager()
    {
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-database.example/");

        reference = FirebaseDatabase.DefaultInstance.RootReference.Child("minions");
    }

    /// <summary>
    /// Lazy creation with no locking: the first caller builds the instance and later callers share
    /// it.
    /// </summary>
    public static FirebaseEntityManager GetInstance()
    {
        if (_instance == null)
        {
            _instance = new FirebaseEntityManager();
        }

        return _instance;
    }

    public void LoadMinions(OnLoadListener listener)
    {
        // Set the database URL when You want
        FirebaseEditorExtensions.SetEditorDatabaseUrl(FirebaseApp.DefaultInstance, "https://game-database.example/");

        // This local shadows the field of the same name, and the read below goes through the
        // local.
        DatabaseReference reference = FirebaseDatabase.DefaultInstance.RootReference.Child("minions");

        // The reply is handled on the main thread: LoadManager reads its catalogue through
        // Resources.
        reference.GetValueAsync().ContinueWith(task =>
        {
            // On a fault the list in LoadManager is left untouched.
            if (task.IsFaulted)
            {
                listener.OnLoad(false);
            }else if (task.IsCompleted)
            {
                DataSnapshot snapshot = task.Result;

                // LoadManager's shared catalogue: what is read here replaces its contents.
                List<Entity> listMinions = LoadManager.GetInstance().LoadMinions();
                listMinions.Clear();

                // Each child's key picks the concrete type for its raw JSON: a child named
                // "archer" is read as Archer, "knight" as Knight; entries are added in snapshot
                // order.
                foreach (var minion in snapshot.Children)
                {
                    Entity entity = null;
                    switch (minion.Key)
                    {
                        case "soldier":
                            entity = JsonConvert.DeserializeObject<Soldier>(minion.GetRawJsonValue());
                            break;
                        case "archer":
                            entity = JsonConvert.DeserializeObject<Archer>(minion.GetRawJsonValue());
                            break;
                        case "priest":
                            entity = JsonConvert.DeserializeObject<Priest>(minion.GetRawJsonValue());
                            break;
                        case "knight":
                            entity = JsonConvert.DeserializeObject<Knight>(minion.GetRawJsonValue());
                            break;
                        case "rogue":
                            entity = JsonConvert.DeserializeObject<Rogue>(minion.GetRawJsonValue());
                            break;
                    }
                    listMinions.Add(entity);
                }

                listener.OnLoad(true);
            }

        }, TaskScheduler.FromCurrentSynchronizationContext());
    }

}
