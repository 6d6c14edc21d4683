/*
 * Defines an empty test MonoBehaviour with only a parameterless constructor.
 */
using UnityEngine;
using PuppetMasta;
using Zenject;
using UniRx;

namespace Assets.Tests.Integration.CharacterStatue
{
	internal class FactoryCreatesObject : MonoBehaviour
	{
		
		public FactoryCreatesObject()
		{
		}
	}
}
