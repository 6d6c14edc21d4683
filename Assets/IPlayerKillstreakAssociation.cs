/*
 * Pairs a player with their kill streak count.
 */
using UnityEngine;

public interface IPlayerKillstreakAssociation 
{
    IPlayerController Player { get; }

    int Killstreak { get; }
}
