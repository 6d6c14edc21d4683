using UnityEngine;

namespace Assets.Components.Objects.Feather
{
    /// <summary>
    /// Hands out pooled feathers, and flies one from each killed character to its killer to count
    /// the kill.
    /// </summary>
    public interface IFeatherManager
    {
        IFeatherController GetFeather(IVisualOptionModel visualOption, Transform parent, float scale);
        void HandleKillPoint(ICharacterDamageAssociation info);
        void Reset();
    }
}
