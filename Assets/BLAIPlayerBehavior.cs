/*
 * Maps a fixed set of behavior-tree kinds to their concrete tree classes and back, and lazily
 * loads and caches raw byte resources for trees and collections. A caller picks a TreeType and an
 * agent, and InstantiateTree switches on the type to build the matching BTAIPlayerBehaviorT class,
 * whose suffix is always the enum value minus one. Type and DidInstantiate recognize those same
 * classes. Byte data goes through one lazily created shared instance whose two dictionaries cache
 * each resource by index after its first lookup. The collection, record and forward members
 * recognize no kinds here, so they return null, false, Unknown or an empty array for every input.
 */
using System.Collections.Generic;
using Behave.Runtime;
public class BLAIPlayerBehavior
{
    /// <summary>
    /// Backing field for Instance; it stays null until the first static asset lookup.
    /// </summary>
    private static BLAIPlayerBehavior instance;

    /// <summary>
    /// Static members never use instances made with this constructor; they always go through
    /// Instance.
    /// </summary>
    public BLAIPlayerBehavior()
    {
        
    }
    
    #region Behave

    /// <summary>
    /// Numeric values are explicit and unique across all the enums in this class, running 1 to 62
    /// with no gaps. Each enum ends in an Unknown member, and IsAction and IsDecorator depend on
    /// these exact ranges.
    /// </summary>
    public enum TreeType
    {
        /// <summary>
        /// InstantiateTree, Type and DidInstantiate pair each member with the class whose suffix is
        /// one less than its value, so 1 maps to BTAIPlayerBehaviorT0 and 15 to
        /// BTAIPlayerBehaviorT14.
        /// </summary>
        Character_Player_Attack_GetStabby = 1,
        Character_Player_Attack_EndAttack = 2,
        Character_Player_Attack_HitMeBabyOneMoreTime = 3,
        Character_Player_Attack_SwingBatterSwing = 4,
        Character_Player_Attack_ThrowWeapon = 5,
        Character_Player_BasicBehavior = 6,
        Character_Player_BasicBehavior_Evade = 7,
        Character_Player_BasicBehavior_RandomizedJump = 8,
        Character_Player_Destination_ChasePlayer = 9,
        Character_Player_Path_CircleTarget = 10,
        Character_Player_Destination_GetWeapon = 11,
        Character_Player_Destination_RunAway = 12,
        Character_Player_BasicBehavior_Cleave = 13,
        Character_Player_BasicBehavior_RandomDropWeapon = 14,
        Character_Player_Destination = 15,
        /// <summary>
        /// No tree class matches Unknown, so InstantiateTree returns null for it and Type returns
        /// it for unrecognized trees.
        /// </summary>
        Unknown = 16,
    }

    public enum RecordType
    {
        /// <summary>
        /// This is the only record kind, and SupportedRecords never returns it.
        /// </summary>
        Unknown = 17,
    }

    public enum CollectionType
    {
        
/// <summary>
/// This is the only collection kind, and Type(ICollection) always returns it.
/// </summary>
Unknown = 18,
    }

    public enum ContextType
    {
        /// <summary>
        /// These values sit between the collection range, which ends at 18, and the priority value
        /// at 23.
        /// </summary>
        InitializeCleaveTime = 19,
        Jump = 20,
        SetDestination = 21,
        Unknown = 22,
    }

    public enum PriorityType
    {
        Unknown = 23,
    }

    public enum ActionType
    {
        /// <summary>
        /// Action IDs span 24 through 61, including this enum's own Unknown at 61, which is exactly
        /// the range IsAction accepts.
        /// </summary>
        CalcAttackState = 24,
        CalcDestinationUtility = 25,
        CanEvade = 26,
        CheckChaseState = 27,
        CheckDistanceToTargetLessThanOrEqualTo = 28,
        CheckIncomingWeapon = 29,
        CheckRunFromTargetState = 30,
        CheckStateGetWeapon = 31,
        CheckStatePunching = 32,
        CheckStateStabbing = 33,
        CheckStateSwinging = 34,
        CheckStateThrow = 35,
        CircleTarget = 36,
        DislodgeWeapon = 37,
        DropWeapon = 38,
        Evade = 39,
        HoldingWeapon = 40,
        Idle = 41,
        InitializeCleave = 42,
        IsAttacking = 43,
        IsEvadeRunning = 44,
        IsWeaponCleaved = 45,
        Jump = 46,
        PickupWeapon = 47,
        Pirouette = 48,
        RandomizeTargetMovePosition = 49,
        ReleaseWeapon = 50,
        ResetFaceDirection = 51,
        RetractArms = 52,
        RollDropWeapon = 53,
        RollForSuccess = 54,
        RunFromTarget = 55,
        SetStateAttackFalse = 56,
        SetTargetToNearestPlayer = 57,
        SetTargetWeapon = 58,
        Stab = 59,
        StartPunching = 60,
        Unknown = 61,
    }

    public enum DecoratorType
    {
        /// <summary>
        /// 62 is the only ID that IsDecorator accepts.
        /// </summary>
        Unknown = 62,
    }

    #endregion

    #region Instance

    /// <summary>
    /// Creates the shared object on first access and reuses it afterward, so both byte caches live
    /// as long as the program does.
    /// </summary>
    private static BLAIPlayerBehavior Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new BLAIPlayerBehavior();
            }
            return instance;
        }
    }
    
    #endregion

    #region Assets
    
    /// <summary>
    /// Keyed by tree index, this holds the bytes each index resolved to on its first request.
    /// </summary>
    private Dictionary<int, byte[]> treeData
        = new Dictionary<int, byte[]>();

    /// <summary>
    /// This is the collection counterpart of treeData and uses a separate key space, so tree index
    /// 3 and collection index 3 do not collide.
    /// </summary>
    private Dictionary<int, byte[]> collectionData
        = new Dictionary<int, byte[]>();
    
    /// <summary>
    /// Gets raw tree data from TreeAsset with the given type and index.
    /// </summary>
    /// <param name="treeIDX">The tree index.</param>
    /// <param name="tree">Tree.</param>
    public static byte[] TreeAssetData(int treeIDX,
        Tree tree)
    {
        // ContainsKey is used instead of a null check, so whatever the resource lookup returned,
        // including null, is stored and never looked up again.
        if(!Instance.treeData.ContainsKey(treeIDX))
        {
            // Builds the resource name by appending the index to the prefix, so index 3 becomes
            // "BLAIPlayerBehaviorT3", and searches the assembly that holds this class.
            Instance.treeData[treeIDX]
                = Behave.Runtime.Resources.GetByteResource(
                    "BLAIPlayerBehaviorT" + treeIDX,
                    System.Reflection.Assembly.GetExecutingAssembly()
                );
        }
        return Instance.treeData[treeIDX];
    }

    /// <summary>
    /// Gets raw tree data from CollectionAsset with the given type and index.
    /// </summary>
    /// <param name="collectionIDX">The collection index.</param>
    /// <param name="collection">Collection.</param>
    public static byte[] CollectionAssetData(int collectionIDX,
        IDebugCollection collection)
    {
        if(!Instance.collectionData.ContainsKey(collectionIDX))
        {
            // This uses the same pattern as TreeAssetData but with the prefix
            // "BLAIPlayerBehaviorC", so index 3 becomes "BLAIPlayerBehaviorC3".
            Instance.collectionData[collectionIDX]
                = Behave.Runtime.Resources.GetByteResource(
                    "BLAIPlayerBehaviorC" + collectionIDX,
                    System.Reflection.Assembly.GetExecutingAssembly()
                );
        }
        return Instance.collectionData[collectionIDX];
    }
    #endregion

    #region InstantiateTree

    /// <summary>
    /// Convenience overload that passes a null collection to the three-argument version.
    /// </summary>
    public static Tree InstantiateTree(TreeType treeType,
        global::BAAIPlayerBehavior_AIPlayerBotBlueprint agent
    )
    { return InstantiateTree(treeType, agent, null); }

    /// <summary>
    /// Lists the same fifteen cases as the IAgent overload but passes the blueprint-typed agent to
    /// the constructors.
    /// </summary>
    public static Tree InstantiateTree(TreeType treeType,
        global::BAAIPlayerBehavior_AIPlayerBotBlueprint agent,
        ICollection collection
    )
    {
        switch(treeType)
        {
            case TreeType.Character_Player_Attack_GetStabby:
                return new BTAIPlayerBehaviorT0(agent, collection);

            case TreeType.Character_Player_BasicBehavior:
                return new BTAIPlayerBehaviorT5(agent, collection);

            case TreeType.Character_Player_BasicBehavior_Evade:
                return new BTAIPlayerBehaviorT6(agent, collection);

            case TreeType.Character_Player_Path_CircleTarget:
                return new BTAIPlayerBehaviorT9(agent, collection);

            case TreeType.Character_Player_Destination_RunAway:
                return new BTAIPlayerBehaviorT11(agent, collection);

            case TreeType.Character_Player_Destination_ChasePlayer:
                return new BTAIPlayerBehaviorT8(agent, collection);

            case TreeType.Character_Player_BasicBehavior_RandomizedJump:
                return new BTAIPlayerBehaviorT7(agent, collection);

            case TreeType.Character_Player_Attack_EndAttack:
                return new BTAIPlayerBehaviorT1(agent, collection);

            case TreeType.Character_Player_Attack_SwingBatterSwing:
                return new BTAIPlayerBehaviorT3(agent, collection);

            case TreeType.Character_Player_Destination_GetWeapon:
                return new BTAIPlayerBehaviorT10(agent, collection);

            case TreeType.Character_Player_Attack_HitMeBabyOneMoreTime:
                return new BTAIPlayerBehaviorT2(agent, collection);

            case TreeType.Character_Player_Attack_ThrowWeapon:
                return new BTAIPlayerBehaviorT4(agent, collection);

            case TreeType.Character_Player_BasicBehavior_Cleave:
                return new BTAIPlayerBehaviorT12(agent, collection);

            case TreeType.Character_Player_BasicBehavior_RandomDropWeapon:
                return new BTAIPlayerBehaviorT13(agent, collection);

            case TreeType.Character_Player_Destination:
                return new BTAIPlayerBehaviorT14(agent, collection);

            // Any value without a case here, such as Unknown or a cast integer outside 1 to 15, is
            // cast to IAgent and handled by the IAgent overload. That overload has the same
            // fifteen cases, so it returns null for these values.
            default:
                return InstantiateTree(treeType, (IAgent)agent);
        }
    }

    public static Tree InstantiateTree(TreeType treeType,
        IAgent agent
    )
    {
        // Passes a null collection, in the same way as the blueprint overload.
        return InstantiateTree( treeType, agent, null );
    }

    public static Tree InstantiateTree(TreeType treeType,
        IAgent agent,
        ICollection collection
    )
    {
        switch(treeType)
        {
            case TreeType.Character_Player_Attack_GetStabby:
                return new BTAIPlayerBehaviorT0(agent, collection);

            case TreeType.Character_Player_Attack_EndAttack:
                return new BTAIPlayerBehaviorT1(agent, collection);

            case TreeType.Character_Player_Attack_HitMeBabyOneMoreTime:
                return new BTAIPlayerBehaviorT2(agent, collection);

            case TreeType.Character_Player_Attack_SwingBatterSwing:
                return new BTAIPlayerBehaviorT3(agent, collection);

            case TreeType.Character_Player_Attack_ThrowWeapon:
                return new BTAIPlayerBehaviorT4(agent, collection);

            case TreeType.Character_Player_BasicBehavior:
                return new BTAIPlayerBehaviorT5(agent, collection);

            case TreeType.Character_Player_BasicBehavior_Evade:
                return new BTAIPlayerBehaviorT6(agent, collection);

            case TreeType.Character_Player_BasicBehavior_RandomizedJump:
                return new BTAIPlayerBehaviorT7(agent, collection);

            case TreeType.Character_Player_Destination_ChasePlayer:
                return new BTAIPlayerBehaviorT8(agent, collection);

            case TreeType.Character_Player_Path_CircleTarget:
                return new BTAIPlayerBehaviorT9(agent, collection);

            case TreeType.Character_Player_Destination_GetWeapon:
                return new BTAIPlayerBehaviorT10(agent, collection);

            case TreeType.Character_Player_Destination_RunAway:
                return new BTAIPlayerBehaviorT11(agent, collection);

            case TreeType.Character_Player_BasicBehavior_Cleave:
                return new BTAIPlayerBehaviorT12(agent, collection);

            case TreeType.Character_Player_BasicBehavior_RandomDropWeapon:
                return new BTAIPlayerBehaviorT13(agent, collection);

            case TreeType.Character_Player_Destination:
                return new BTAIPlayerBehaviorT14(agent, collection);

            default:
                // For Unknown or any out-of-range value, the result is null, so callers must check
                // for it before running the tree.
                return null;
        }
    }
    #endregion

    #region InstantiateCollection

    /// <summary>
    /// Convenience overload that supplies a null fallback.
    /// </summary>
    public static ICollection InstantiateCollection(CollectionType collectionType)
    {
        return InstantiateCollection(collectionType, null);
    }

    public static ICollection InstantiateCollection(CollectionType collectionType,
        ICollection fallbackCollection)
    {
        // With only a default branch, every collection type, including Unknown, returns null.
        switch(collectionType)
        {
            default:
                return null;
        }
    }
    #endregion

    #region Reflection

    /// <summary>
    /// Sets the GetForward for the Forward at index in the given collection
    /// </summary>
    /// <returns><c>true</c>, if GetForward was set <c>false</c> otherwise.</returns>
    public static bool SetGetForward(ICollection collection,
        int id,
        GetForward forward)
    {
        // No IDs are handled, so the forward is never stored and the method always returns false.
        switch(id)
        {

            default:
                break;
        }

        return false;
    }

    /// <summary>
    /// Sets the SetForward for the Forward at index in the given collection
    /// </summary>
    /// <returns><c>true</c>, if SetForward was set <c>false</c> otherwise.</returns>
    public static bool SetSetForward(ICollection collection,
        int id,
        SetForward forward)
    {
        // Like SetGetForward, no IDs are handled and the method always returns false.
        switch(id)
        {

            default:
                break;
        }

        return false;
    }

    public static bool ResetForwards(ICollection collection)
    {
        return ResetForwards(collection, null);
    }

    /// <summary>
    /// Resets all reflected forwards for the given collection.
    /// </summary>
    /// <returns><c>true</c>, if forwards were reset <c>false</c> otherwise.</returns>
    public static bool ResetForwards(ICollection collection, object target)
    {

        // Reading collection.Type means a null collection throws before the switch runs, and every
        // type then reaches default and returns false.
        switch(collection.Type)
        {
            default:
                return false;
        }
    }

    /// <summary>
    /// Attempts to reflect the target for the given collection.
    /// </summary>
    /// <returns><c>true</c>, if forwards were reflected <c>false</c> otherwise.</returns>
    public static bool ReflectForwards(ICollection collection, object target)
    {

        // Like ResetForwards, it needs a non-null collection and returns false for every type.
        switch(collection.Type)
        {
            default:
                return false;
        }
    }
    #endregion

    #region Type

    /// <summary>
    /// The checks run in order and the first match wins; the is operator also matches subclasses. A
    /// null tree fails every check and returns Unknown. The result is the inverse of
    /// InstantiateTree, so Type(InstantiateTree(TreeType.Character_Player_Destination, agent))
    /// gives back Character_Player_Destination.
    /// </summary>
    public static TreeType Type(Tree tree)
    {
        if(tree is BTAIPlayerBehaviorT0)
            return TreeType.Character_Player_Attack_GetStabby;

        if(tree is BTAIPlayerBehaviorT1)
            return TreeType.Character_Player_Attack_EndAttack;

        if(tree is BTAIPlayerBehaviorT2)
            return TreeType.Character_Player_Attack_HitMeBabyOneMoreTime;

        if(tree is BTAIPlayerBehaviorT3)
            return TreeType.Character_Player_Attack_SwingBatterSwing;

        if(tree is BTAIPlayerBehaviorT4)
            return TreeType.Character_Player_Attack_ThrowWeapon;

        if(tree is BTAIPlayerBehaviorT5)
            return TreeType.Character_Player_BasicBehavior;

        if(tree is BTAIPlayerBehaviorT6)
            return TreeType.Character_Player_BasicBehavior_Evade;

        if(tree is BTAIPlayerBehaviorT7)
            return TreeType.Character_Player_BasicBehavior_RandomizedJump;

        if(tree is BTAIPlayerBehaviorT8)
            return TreeType.Character_Player_Destination_ChasePlayer;

        if(tree is BTAIPlayerBehaviorT9)
            return TreeType.Character_Player_Path_CircleTarget;

        if(tree is BTAIPlayerBehaviorT10)
            return TreeType.Character_Player_Destination_GetWeapon;

        if(tree is BTAIPlayerBehaviorT11)
            return TreeType.Character_Player_Destination_RunAway;

        if(tree is BTAIPlayerBehaviorT12)
            return TreeType.Character_Player_BasicBehavior_Cleave;

        if(tree is BTAIPlayerBehaviorT13)
            return TreeType.Character_Player_BasicBehavior_RandomDropWeapon;

        if(tree is BTAIPlayerBehaviorT14)
            return TreeType.Character_Player_Destination;

        return TreeType.Unknown;
    }

    /// <summary>
    /// Always returns Unknown, whatever the argument, including null.
    /// </summary>
    public static CollectionType Type(ICollection collection)
    {
        
        return CollectionType.Unknown;
    }
    #endregion

    #region IsX

    public static bool IsAction(int id)
    {
        // For example, 24 and 61 return true, while 23 and 62 return false.
        return 23 < id && id <= 61; // 24–61
    }

    public static bool IsDecorator(int id)
    {
        // The bounds leave only 62, so 61 returns false because it is an action, and 63 returns
        // false too.
        return 61 < id && id <= 62; // 62
    }
    #endregion
    
    #region SupportedRecords
    
    /// <summary>
    /// One zero-length array shared by every SupportedRecords call, so no new array is allocated
    /// per call.
    /// </summary>
    private static RecordType[] er = new RecordType[0];

    public static RecordType[] SupportedRecords(ICollection collection)
    {
        // Type(collection) is always Unknown, so this always returns the shared empty array, even
        // for a null collection.
        switch(Type(collection))
        {
            default:
                return er;
        }
    }
    #endregion
    
    #region DidInstantiate
    
    public static bool DidInstantiate(ICollection collection)
    {
        // Needs a non-null collection, and every type returns false.
        switch(collection.Type)
        {
            default:
                return false;
        }
    }

    /// <summary>
    /// Returns true for exactly the fifteen classes InstantiateTree can build, including their
    /// subclasses, and false for null or any other tree.
    /// </summary>
    public static bool DidInstantiate(Tree tree)
    {
        if(tree is BTAIPlayerBehaviorT0)
            return true;

        if(tree is BTAIPlayerBehaviorT1)
            return true;

        if(tree is BTAIPlayerBehaviorT2)
            return true;

        if(tree is BTAIPlayerBehaviorT3)
            return true;

        if(tree is BTAIPlayerBehaviorT4)
            return true;

        if(tree is BTAIPlayerBehaviorT5)
            return true;

        if(tree is BTAIPlayerBehaviorT6)
            return true;

        if(tree is BTAIPlayerBehaviorT7)
            return true;

        if(tree is BTAIPlayerBehaviorT8)
            return true;

        if(tree is BTAIPlayerBehaviorT9)
            return true;

        if(tree is BTAIPlayerBehaviorT10)
            return true;

        if(tree is BTAIPlayerBehaviorT11)
            return true;

        if(tree is BTAIPlayerBehaviorT12)
            return true;

        if(tree is BTAIPlayerBehaviorT13)
            return true;

        if(tree is BTAIPlayerBehaviorT14)
            return true;

        return false;
    }
    #endregion
}
