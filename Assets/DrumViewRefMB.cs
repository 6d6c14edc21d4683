/*
 * Holds the drum's inspector-set AudioSource and its pitch and volume limits, all read-only
 * through IDrumViewRef. DrumView maps each hit onto these limits and then plays the source.
 */
using UnityEngine;
internal class DrumViewRefMB : UsableItemViewRefMB, IDrumViewRef {
    [SerializeField]private AudioSource _drumHit;
    [SerializeField]private float _minPitch;
    [SerializeField]private float _maxPitch;
    [SerializeField]private float _minHardness;
    [SerializeField]private float _maxHardness;

    public AudioSource DrumHit      { get { return _drumHit; } }
    public float MinPitch           { get { return _minPitch; } }
    public float MaxPitch           { get { return _maxPitch; } }
    public float MinHardness        { get { return _minHardness; } }
    public float MaxHardness        { get { return _maxHardness; } }
}
