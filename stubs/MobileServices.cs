// A plain stand-in for the mobile games services plug-in: no network, no sign-in; each board keeps its best score.
using System;
using System.Collections.Generic;
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    static T instance;

    public static T Instance => instance == null ? instance = new GameObject(typeof(T).Name).AddComponent<T>() : instance;
}

public class GooglePlayManager : SA_Singleton<GooglePlayManager>
{
    public Dictionary<string, long> scores = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score) => scores[leaderboardId] = Math.Max(score, scores.GetValueOrDefault(leaderboardId, long.MinValue));
}

public static class GameCenterManager
{
    public static void init() { }
}
