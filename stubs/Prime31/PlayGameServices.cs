// Stand-in for Prime31's Play Games plugin: in-memory sign-in, records and snapshots.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public class PlayGameServices
    {
        public const string PlayerId = "player-1";

        static bool signedIn;
        static readonly List<string> unlocked = new List<string>();
        static readonly List<(string leaderboardId, long score)> scores = new List<(string, long)>();
        static readonly Dictionary<string, byte[]> snapshots = new Dictionary<string, byte[]>();
        static readonly Dictionary<string, string> descriptions = new Dictionary<string, string>();

        // What tests read: achievements unlocked (each once), scores submitted, snapshots in the cloud.
        public static IReadOnlyList<string> UnlockedAchievements { get { return unlocked; } }
        public static IReadOnlyList<(string leaderboardId, long score)> SubmittedScores { get { return scores; } }
        public static IReadOnlyDictionary<string, byte[]> Snapshots { get { return snapshots; } }

        // Sign-in completes on the next frame, as the real one answers later (callers subscribe after asking).
        public static void authenticate()
        {
            GPGManager.AuthenticateNextFrame();
        }

        internal static void CompleteSignIn()
        {
            // Sign-in never fails or asks the user anything. It always succeeds with the fixed
            // PlayerId.
            signedIn = true;
            GPGManager.RaiseAuthenticationSucceeded(PlayerId);
        }

        public static bool isSignedIn()
        {
            return signedIn;
        }

        public static void unlockAchievement(string achievementId, bool showsCompletionNotification)
        {
            // No completion notification is shown, whatever showsCompletionNotification says. The
            // unlock is only recorded in this list.
            if (signedIn && !unlocked.Contains(achievementId))
                unlocked.Add(achievementId);
        }

        public static void submitScore(string leaderboardId, long score, string scoreTag)
        {
            if (signedIn)
                scores.Add((leaderboardId, score));
        }

        /// <summary>
        /// The conflict policy is ignored. Snapshots live only in memory for this run and are
        /// cleared by a reset, not kept in a cloud between runs.
        /// </summary>
        public static void saveSnapshot(string snapshotName, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy conflictPolicy)
        {
            if (!signedIn)
                GPGManager.RaiseSaveSnapshotFailed("Not signed in");
            else if (!createIfMissing && !snapshots.ContainsKey(snapshotName))
                GPGManager.RaiseSaveSnapshotFailed("No snapshot named " + snapshotName);
            else
            {
                snapshots[snapshotName] = (byte[])data.Clone();
                descriptions[snapshotName] = description;
                GPGManager.RaiseSaveSnapshotSucceeded();
            }
        }

        public static void loadSnapshot(string snapshotName)
        {
            byte[] data;
            if (!signedIn)
                GPGManager.RaiseLoadSnapshotFailed("Not signed in");
            else if (!snapshots.TryGetValue(snapshotName, out data))
                GPGManager.RaiseLoadSnapshotFailed("No snapshot named " + snapshotName);
            else
            {
                var metadata = new GPGSnapshotMetadata { name = snapshotName, description = descriptions[snapshotName] };
                GPGManager.RaiseLoadSnapshotSucceeded(new GPGSnapshot { snapshotData = (byte[])data.Clone(), metadata = metadata });
            }
        }

        public static void deleteSnapshot(string snapshotName)
        {
            if (!signedIn)
                return;
            snapshots.Remove(snapshotName);
            descriptions.Remove(snapshotName);
        }

        // Called by EngineLoop.Reset: signed out, no snapshots, empty records, no listeners.
        internal static void ResetState()
        {
            signedIn = false;
            unlocked.Clear();
            scores.Clear();
            snapshots.Clear();
            descriptions.Clear();
            GPGManager.ClearEvents();
        }
    }

    public class GPGManager : MonoBehaviour
    {
        public static event Action<string> authenticationSucceededEvent;
        public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
        public static event Action<string> loadSnapshotFailedEvent;
        public static event Action saveSnapshotSucceededEvent;
        public static event Action<string> saveSnapshotFailedEvent;
        public static event Action snapshotListCanceledEvent;
        public static event Action snapshotListUserRequestedNewSnapshotEvent;
        public static event Action<GPGSnapshotMetadata> snapshotListUserSelectedSnapshotEvent;

        // Made on demand to run the late sign-in; gone (== null) after a reset.
        static GPGManager runner;
        bool authenticating;

        internal static void AuthenticateNextFrame()
        {
            if (runner == null)
                runner = new GameObject("GPGManager").AddComponent<GPGManager>();
            if (runner.authenticating)
                return;
            runner.authenticating = true;
            runner.StartCoroutine(runner.SignInLater());
        }

        IEnumerator SignInLater()
        {
            yield return null;
            authenticating = false;
            PlayGameServices.CompleteSignIn();
        }

        internal static void RaiseAuthenticationSucceeded(string playerId) { authenticationSucceededEvent?.Invoke(playerId); }
        internal static void RaiseLoadSnapshotSucceeded(GPGSnapshot snapshot) { loadSnapshotSucceededEvent?.Invoke(snapshot); }
        internal static void RaiseLoadSnapshotFailed(string error) { loadSnapshotFailedEvent?.Invoke(error); }
        internal static void RaiseSaveSnapshotSucceeded() { saveSnapshotSucceededEvent?.Invoke(); }
        internal static void RaiseSaveSnapshotFailed(string error) { saveSnapshotFailedEvent?.Invoke(error); }

        internal static void ClearEvents()
        {
            authenticationSucceededEvent = null;
            loadSnapshotSucceededEvent = null;
            loadSnapshotFailedEvent = null;
            saveSnapshotSucceededEvent = null;
            saveSnapshotFailedEvent = null;
            snapshotListCanceledEvent = null;
            snapshotListUserRequestedNewSnapshotEvent = null;
            snapshotListUserSelectedSnapshotEvent = null;
        }
    }

    public class GPGSnapshot
    {
        public byte[] snapshotData;
        public GPGSnapshotMetadata metadata;
    }

    public class GPGSnapshotMetadata
    {
        public string name;
        public string description;
    }

    public enum GPGSnapshotConflictPolicy
    {
        MostRecentlyModified
    }
}
