/*
 * Groups the blood-effect factories (splatter and puddle projectors, splashes, drips and drip
 * puddles) behind one object with a single RemoveAllActive.
 */
namespace Assets.Components.Effects.Blood {
    internal interface IBloodFactory {
        IProjectorFactory Splatter { get; }
        IProjectorFactory Puddle { get; }
        IBloodSplashFactory Splash { get; }
        IBloodDripFactory Drips { get; }
        IBloodDripPuddleFactory DripPuddle { get; }

        void RemoveAllActive();
    }
  
}
