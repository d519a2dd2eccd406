/*
 * Gives UI graphics a copy of their material with the stencil comparison set to NotEqual, which
 * inverts the usual mask test. Only the most recent copy is kept, and it is destroyed along with
 * the component.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace DalreVan.UI
{
    [AddComponentMenu("DalreVan/UI/Mask Inverter")]
    public sealed class MaskInverter : MonoBehaviour, IMaterialModifier
    {
        public Material GetModifiedMaterial(Material baseMaterial)
        {
            // Making a new material on each call leaves the shared base material unchanged for
            // other graphics.
            var material = new Material(baseMaterial);

            material.SetFloat(_stencilComp, (int)UnityEngine.Rendering.CompareFunction.NotEqual);

            // Only the latest copy is in use; the one it replaces is destroyed.
            if (_material != null) Destroy(_material);
            _material = material;

            return material;
        }

        private void OnDestroy()
        {
            if (_material != null) Destroy(_material);
        }

        private Material _material;

        /// <summary>
        /// The property ID is looked up once and cached for all instances.
        /// </summary>
        private static readonly int _stencilComp = Shader.PropertyToID("_StencilComp");
    }
}
