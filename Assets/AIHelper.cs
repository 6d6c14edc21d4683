/*
 * Picks Blackboard keys for AI decisions by scanning the shared key lists and keeping a running
 * best candidate. Both searches use CompareDistances as a ratio test with a 10% margin. A later
 * key replaces the current pick only when it is clearly closer, so the result can depend on key
 * order.
 */
using UnityEngine;
public static class AIHelper
{
  public static float CompareDistances(Vector3 target1, Vector3 target2, Vector3 startingPosition)
  {
    // A ratio above 1 means target2 is nearer than target1. For example, distances 11 and 10 give
    // 1.1, and distances 11 and 9 give about 1.22.
    return Vector3.Distance(startingPosition, target1) / Vector3.Distance(startingPosition, target2);
  }

  public static int? GetBlackboardKeyNearestWeapon(Vector3 startingPosition)
  {
    var minDistanceIndex = 0;
    var hasList = false;
    for (var i = 0; i < Blackboard.ItemKeys.Count; i++)
    {
      // Fists are never candidates, and held and loose items are both considered.
      if (Blackboard.GetItem(Blackboard.ItemKeys[i]).itemType == ItemType.Fist)
        continue;
      if (!hasList)
      {
        minDistanceIndex = Blackboard.ItemKeys[i];
        hasList = true;
      }
      else if (CompareDistances(Blackboard.GetItem(minDistanceIndex).MyTransform.position, Blackboard.GetItem(Blackboard.ItemKeys[i]).MyTransform.position, startingPosition) > 1.1f)
      {
        // Reached only when the current pick is more than 1.1 times as far as this candidate. With
        // the current item 11 away, a candidate at 10 gives exactly 1.1 and is skipped, but one at
        // 9 takes over.
        minDistanceIndex = Blackboard.ItemKeys[i];
      }
    }
    if (hasList)
      return minDistanceIndex;
    // Null means no non-fist item is registered.
    return null;
  }

  public static int? GetNearestCharacterBlackboardKey(Vector3 startingPosition, int myKey, bool ignoreAIAgents)
  {
    var minDistanceIndex = 0;
    var hasList = false;
    for (var i = 0; i < Blackboard.CharacterKeys.Count; i++)
    {
      // Skip the caller's own character so it never picks itself.
      if (Blackboard.CharacterKeys[i] == myKey)
        continue;
      if (!hasList)
      {
        minDistanceIndex = Blackboard.CharacterKeys[i];
        hasList = true;
      }
      else if (CompareDistances(Blackboard.GetCharacter(minDistanceIndex).MyTransform.position, Blackboard.GetCharacter(Blackboard.CharacterKeys[i]).MyTransform.position, startingPosition) > 1.1f)
      {
        minDistanceIndex = Blackboard.CharacterKeys[i];
      }
    }

    if (hasList)
      return minDistanceIndex;
    return null;
  }
}
