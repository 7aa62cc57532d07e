/*
 * Holds the serialized list of seats and answers lookups by user id, by index or for a free seat;
 * ResetPlayers resets every seat.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using epic.common;

public class FourSpiritsPlayersManager : MonoBehaviour
{
    [SerializeField]
    public List<FourSpiritsPlayer> players;

    [SerializeField]
    private Transform tfEffects;

    /// <summary>
    /// Returns the first seat with that id, or null. Because reset seats hold -1, searching for -1
    /// returns the first free seat.
    /// </summary>
    public FourSpiritsPlayer FindPlayerWithUserId(long userId)
    {
        foreach (FourSpiritsPlayer player in players)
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

    public int GetPlayerCount()
    {
        return players.Count;
    }

    /// <summary>
    /// Out-of-range indexes return null instead of throwing.
    /// </summary>
    public FourSpiritsPlayer GetPlayerByIndex(int idx)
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
    /// A seat counts as free only after FourSpiritsPlayer.Reset sets -1. Seats never reset keep the
    /// default 0, and null means no seat matched.
    /// </summary>
    public FourSpiritsPlayer GetEmptyPlayer()
    {
        foreach (FourSpiritsPlayer player in players)
        {
            if (player.userId == -1)
            {
                return player;
            }
        }
        return null;
    }
}
