/*
 * Holds one API response as text, bytes or textures plus an error string; every field is null in a
 * default instance.
 */
using Facebook.Unity;
using UnityEngine;

namespace RENNETRA.Services.Facebooks
{
    public struct FacebookResponse
    {
        public string error;
        public string text;
        public byte[] bytes;
        public Texture2D texture;
        public Texture2D textureNotReadable;
    }
}
