/*
 * Plays the drum sound for a hit by mapping pitch and hardness from 0..1 linearly onto the view
 * reference's pitch and volume ranges. For example, pitch 0.5 on a range of 0.8 to 1.2 gives 1.0.
 */
using UnityEngine;
internal class DrumView : UsableItemView, IDrumView {
    private IDrumViewRef _drumRef;

    public DrumView( GameObject go ) : base( go ) {}
    

    public void DrumHit( float pitch, float hardness ) {
        if( _drumRef == null ) { _drumRef = (IDrumViewRef)ViewRef; }
        _drumRef.DrumHit.pitch  = ( _drumRef.MaxPitch - _drumRef.MinPitch ) * pitch + _drumRef.MinPitch;
        _drumRef.DrumHit.volume = ( _drumRef.MaxHardness - _drumRef.MinHardness ) * hardness + _drumRef.MinHardness;
        _drumRef.DrumHit.Play( );
    }
}
