/// <summary>
/// Four values numbered 0 to 3; Human is 0 and the default.
/// </summary>
public enum CharacterType
{
    Human,
    EnemyAgent,
    Tf2Heavy,
    Statue
}
