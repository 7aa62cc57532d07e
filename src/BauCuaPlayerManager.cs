using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The seats of the dice table. Seat 0 belongs to the local player; the others are handed out to
/// other players in order.
/// </summary>
public class BauCuaPlayerManager : MonoBehaviour
{
    [SerializeField]
    public List<BauCuaPlayer> players;

    [SerializeField]
    private Transform tfEffects;

    /// <summary>
    /// Returns the first seat with this id, or null.
    /// </summary>
    public BauCuaPlayer FindPlayerWithUserId(long userId)
    {
        foreach (BauCuaPlayer player in players)
        {
            if (player.userId == userId)
            {
                return player;
            }
        }
        return null;
    }

    public Transform GetTransformEffects()
    {
        return tfEffects;
    }

    public BauCuaPlayer GetPlayerByIndex(int idx)
    {
        if (idx >= 0 && idx < players.Count)
        {
            return players[idx];
        }
        return null;
    }

    public int GetCount()
    {
        return players.Count;
    }

    public void ResetPlayers()
    {
        for (int i = 0; i < players.Count; i++)
        {
            players[i].Reset();
        }
    }

    /// <summary>
    /// The first free seat after seat 0, or null when the table is full.
    /// </summary>
    public BauCuaPlayer GetEmptyPlayer()
    {
        for (int i = 1; i < players.Count; i++)
        {
            if (players[i].userId == -1)
            {
                return players[i];
            }
        }
        return null;
    }
}
