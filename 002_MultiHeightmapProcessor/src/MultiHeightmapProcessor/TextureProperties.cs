/*
 * Pairs a texture type name with a forward and a side friction value. The constructor sets all
 * three, and get-only properties return them, though the fields themselves are also public.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content.Pipeline;

namespace MultiHeightmapProcessor
{
    public class TextureProperties
    {
        public string textureType;
        public float forwardFriction;
        public float sideFriction;

        /// <summary>
        /// Arguments map in order: name to textureType, fwf to forwardFriction and sdf to
        /// sideFriction.
        /// </summary>
        public TextureProperties(string name, float fwf, float sdf)
        {
            textureType = name;
            forwardFriction = fwf;
            sideFriction = sdf;
        }
        public string TextureType
        {
            get
            {
                return textureType;
            }
        }
        public float FowardFriction
        {
            get
            {
                return forwardFriction;
            }
        }
        public float SideFriction
        {
            get
            {
                return sideFriction;
            }
        }
    }
}
