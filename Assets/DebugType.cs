/*
 * Nine values numbered 0 to 8 in declared order; Error is 0 and the default.
 */
using System;

public enum DebugType
{
    Error,
    Assert,
    Warning,
    Log,
    Exception,
    Player,
    Character,
    Weapon,
    System,
}
