/*
 * Holds the corpses still waiting to settle, so they can all be expired at once.
 */
using System.Collections.Generic;

class CorpseManager
{
    private readonly List<ICharacterCorpse> _activeCorpses = new List<ICharacterCorpse>();

    public void RegisterCorpse(ICharacterCorpse value)
    {
        _activeCorpses.Add(value);
    }

    public void DeregisterCorpse(ICharacterCorpse value)
    {
        _activeCorpses.Remove(value);
    }

    public void ClearCorpses()
    {
        // This is the live list, not a copy; Unity defers Destroy, so OnDestroy deregistration
        // does not run during the loop.
        List<ICharacterCorpse> items = _activeCorpses;
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Expire();
        }
    }
}
