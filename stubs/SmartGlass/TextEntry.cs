// Stands in for the native SmartGlass plug-in: the text-entry enums its wrappers cast to and from
// the native uint (SmartGlassTextEntrySurface.Options and Result); no member is named by the code.
namespace SmartGlass
{
    public enum TextEntryOptions : uint
    {
    }

    public enum TextEntryResult : uint
    {
    }
}
