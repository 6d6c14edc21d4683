/*
 * For each spawned character that implements ICameraTrackedObj, registers its transform, velocity
 * prediction and look direction as points of interest, and removes all three on death or removal.
 * Characters that don't implement it are logged as errors.
 */
using UniRx;
using UnityEngine;

class CharacterCamera
{
	public CharacterCamera() { }

	public void SetupCharacterHandling(IPointOfInterestController cam, ICharacterManagerEvents characterEvents)
	{
		characterEvents.WhenCharacterSpawned.Subscribe((c) => 
		{
			if (c is ICameraTrackedObj)
			{
				ICameraTrackedObj target = c as ICameraTrackedObj;

				//add the object
				cam.AddPointOfInterest(c.MyTransform);
				cam.AddPointOfInterest(target.VelocityPrediction);
				cam.AddPointOfInterest(target.LookDirection);

				//set up events to do things to the camera
				c.WhenDeath.Subscribe((x) =>{
					cam.RemovePointOfInterest(c.MyTransform);
					cam.RemovePointOfInterest(target.VelocityPrediction);
					cam.RemovePointOfInterest(target.LookDirection);
				});
				c.WhenRemove.Subscribe((y) =>{
					cam.RemovePointOfInterest(c.MyTransform);
					cam.RemovePointOfInterest(target.VelocityPrediction);
					cam.RemovePointOfInterest(target.LookDirection);
				});
			}
			else Debug.LogError("Null ICameraTrackedObj from Character");
		});
	}
}
