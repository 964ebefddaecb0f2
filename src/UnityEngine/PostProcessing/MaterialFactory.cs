/*
 * Caches one Material per shader name, so repeated Get calls with the same name return the same
 * instance, which is built from Shader.Find on the first request. Dispose destroys every cached
 * material through GraphicsUtils.Destroy and empties the cache, after which Get builds fresh ones.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace UnityEngine.PostProcessing
{
    public sealed class MaterialFactory : IDisposable
    {
        Dictionary<string, Material> m_Materials;
        public MaterialFactory()
        {
            m_Materials = new Dictionary<string, Material>();
        }
        public Material Get(string shaderName)
        {
            Material material;

            if (!m_Materials.TryGetValue(shaderName, out material))
            {
                var shader = Shader.Find(shaderName);

                // An unknown shader name throws ArgumentException and nothing is cached for it.
                if (shader == null)
                    throw new ArgumentException(string.Format("Shader not found ({0})", shaderName));

                // The name keeps only the part after the last slash: "Hidden/Foo" gives "PostFX -
                // Foo", and a name without a slash stays whole because LastIndexOf returns -1.
                material = new Material(shader)
                {
                    name = string.Format("PostFX - {0}", shaderName.Substring(shaderName.LastIndexOf("/") + 1)),
                    hideFlags = HideFlags.DontSave
                };

                m_Materials.Add(shaderName, material);
            }

            return material;
        }
        public void Dispose()
        {
            var enumerator = m_Materials.GetEnumerator();

            while (enumerator.MoveNext())
            {
                var material = enumerator.Current.Value;
                GraphicsUtils.Destroy(material);
            }
            m_Materials.Clear();
        }
    }
}
