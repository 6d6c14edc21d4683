/*
 * Holds the inspector references for a single feather: its visual transform, trail, spawn and
 * despawn particle systems, and one texture per colour. GetTexture maps CharacterVisualOptions
 * values to those textures. Awake caches the visual's material for use through VisualMaterial.
 */
using Assets.Components.System.Pool;
using UnityEngine;

namespace Assets.Components.Objects.Feather
{
    public class FeatherViewRefMB : MonoBehaviour, IFeatherViewRef
    {
        #region Unity

        /// <summary>
        /// All references start null and are expected to be assigned in the inspector. Awake needs
        /// _visual set and a Renderer on it.
        /// </summary>
        [SerializeField]
        private Transform _visual = null;

        [SerializeField]
        private ParticleSystem _trailParticles = null;

        [SerializeField]
        private ParticleSystem _spawnParticles = null;

        [SerializeField]
        private ParticleSystem _despawnParticles = null;

        [SerializeField]
        private Texture _textureBlack = null;

        [SerializeField]
        private Texture _textureBlue = null;

        [SerializeField]
        private Texture _textureBlue2 = null;

        [SerializeField]
        private Texture _textureCyan = null;

        [SerializeField]
        private Texture _textureGreen = null;

        [SerializeField]
        private Texture _textureIndigo = null;

        [SerializeField]
        private Texture _textureLime = null;

        [SerializeField]
        private Texture _textureMagenta = null;

        [SerializeField]
        private Texture _textureOrange = null;

        [SerializeField]
        private Texture _texturePurple = null;

        [SerializeField]
        private Texture _textureRed = null;

        [SerializeField]
        private Texture _textureWhite = null;

        [SerializeField]
        private Texture _textureYellow = null;

        #endregion

        #region Properties

        public Transform Visual { get { return _visual; } }

        public ParticleSystem TrailParticles { get { return _trailParticles; } }

        public ParticleSystem SpawnParticles { get { return _spawnParticles; } }

        public ParticleSystem DespawnParticles { get { return _despawnParticles; } }

        /// <summary>
        /// Null until Awake has run.
        /// </summary>
        public Material VisualMaterial { get; private set; }

        #endregion

        #region Public

        /// <summary>
        /// Blue and Blue2 have textures of their own, but the five Green values share one texture
        /// and the five Purple values share another. For example, Green3 returns _textureGreen. Any
        /// value not listed returns null, so callers must handle a missing texture.
        /// </summary>
        public Texture GetTexture(CharacterVisualOptions color)
        {
            switch (color)
            {
                case CharacterVisualOptions.Black:
                    return _textureBlack;
                case CharacterVisualOptions.Blue:
                    return _textureBlue;
                case CharacterVisualOptions.Blue2:
                    return _textureBlue2;
                case CharacterVisualOptions.Cyan:
                    return _textureCyan;
                case CharacterVisualOptions.Green:
                case CharacterVisualOptions.Green1:
                case CharacterVisualOptions.Green2:
                case CharacterVisualOptions.Green3:
                case CharacterVisualOptions.Green4:
                    return _textureGreen;
                case CharacterVisualOptions.Indigo:
                    return _textureIndigo;
                case CharacterVisualOptions.Lime:
                    return _textureLime;
                case CharacterVisualOptions.Magenta:
                    return _textureMagenta;
                case CharacterVisualOptions.Orange:
                    return _textureOrange;
                case CharacterVisualOptions.Purple:
                case CharacterVisualOptions.Purple1:
                case CharacterVisualOptions.Purple2:
                case CharacterVisualOptions.Purple3:
                case CharacterVisualOptions.Purple4:
                    return _texturePurple;
                case CharacterVisualOptions.Red:
                    return _textureRed;
                case CharacterVisualOptions.White:
                    return _textureWhite;
                case CharacterVisualOptions.Yellow:
                    return _textureYellow;
                default:
                    return null;
            }
        }

        #endregion

        private void Awake()
        {
            // Reading Renderer.material gives this renderer its own material instance, so changes
            // made through VisualMaterial do not reach other objects that share the original
            // material.
            VisualMaterial = Visual.GetComponent<Renderer>().material;
        }
    }
}
