/*
 * Tribe kinds that ITribeMaskFactory builds masks for: chicken or mammoth.
 */
using UnityEngine;

public enum TribeType {
    Chicken,
    Mammoth
}
