/// <summary>
/// Marks a scene object that a player is interacting with, such as the colour crystal; the player
/// only keeps which one it is.
/// </summary>
public interface IWorldInteraction {
}
