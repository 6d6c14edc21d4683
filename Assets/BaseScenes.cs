/// <summary>
/// Five values numbered 0 to 4; Base is 0 and therefore the default.
/// </summary>
public enum BaseScenes
{
    Base,
    BaseGalmetra,
    BaseVelbeno,
    BaseSelbenix,
    BaseBrinevan,
}
