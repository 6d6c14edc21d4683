/*
 * Flashes the assigned renderer red for 0.2 seconds on each damage event, then sets it to grey.
 */
using UniRx;
using UnityEngine;
using System.Collections;

class ShowDamageRed : MonoBehaviour
{
    public Renderer CharacterRenderer;

    private IDamageReceiver _damage;

    public void Awake()
    {
        _damage = GetComponent<DamageReceiver>();

        // Each event starts its own coroutine, so overlapping hits each reset to grey 0.2 s after
        // their start.
        _damage.WhenDamageReceived.Subscribe(args =>
        {
            StartCoroutine(ShowDamage());
        });
    }

    private IEnumerator ShowDamage()
    {
        Debug.Log("Show damage red");
        CharacterRenderer.material.color = Color.red;

        yield return new WaitForSeconds(0.2f);

        CharacterRenderer.material.color = Color.grey;
    }
}
