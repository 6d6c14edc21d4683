/// <summary>
/// How players pick items up; each scheme uses different inputs.
/// </summary>
public enum PickupScheme {
    TouchPickup,
    GrabbyHandsV2LeftGrabOffhand, //Uses Left Input and Grab to Pickup
    GrabbyHandsV3Hold, //Uses Hold Input on Right Trigger to Pickup; when releasing drops
    GrabbyHandsV4FaceButton, //Uses Face Buttons for Pickup and Drop.
}
