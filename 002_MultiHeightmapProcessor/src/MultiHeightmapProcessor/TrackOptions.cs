/*
 * Holds the settings for one track: lighting, the car's start position and orientation, the lap
 * count, a music cue name and the checkpoint array. Each setting lives in a private field with a
 * default and is read and replaced through a matching get/set property, and no property checks or
 * changes the value it passes through.
 */
using Microsoft.Xna.Framework;

namespace MultiHeightmapProcessor
{
    public class TrackOptions
    {
        /// <summary>
        /// The default light points equally down all three negative axes, and the vector is not
        /// normalized here.
        /// </summary>
        private Vector3 LightDirection = new Vector3(-5f, -5f, -5f);
        /// <summary>
        /// The default ambient intensity is 0.5, and both the ambient and diffuse colors start as
        /// white with every component at 1.
        /// </summary>
        private float AmbientLightIntensity = 0.5f;
        private Vector4 AmbientLightColor = new Vector4(1, 1, 1, 1);
        private Vector4 DiffuseLightColor = new Vector4(1, 1, 1, 1);

        /// <summary>
        /// The car starts at the origin with zero orientation unless these are set.
        /// </summary>
        private Vector3 CarStartLocation = Vector3.Zero;
        private Vector3 CarStartOrientation = Vector3.Zero;

        private int DefaultNumberofLaps = 3;

        private string MusicCue = "";

        /// <summary>
        /// This field has no initializer, so TrackCheckPoints returns null until an array is
        /// assigned. The setter stores the array reference itself, not a copy.
        /// </summary>
        private Checkpoint[] MapCheckPoints;
        public Vector3 LightDirectional
        {
            get
            {
                return LightDirection;
            }
            set
            {
                LightDirection = value;
            }
        }

        public Vector4 LightDiffuseColor
        {
            get
            {
                return DiffuseLightColor;
            }
            set
            {
                DiffuseLightColor = value;
            }
        }

        public Checkpoint[] TrackCheckPoints
        {
            get
            {
                return MapCheckPoints;
            }
            set
            {
                MapCheckPoints = value;
            }
        }

        public Vector3 CarOrientation
        {
            get
            {
                return CarStartOrientation;
            }
            set
            {
                CarStartOrientation = value;
            }
        }

        public float AmbientIntensity
        {
            get
            {
                return AmbientLightIntensity;
            }
            set
            {
                AmbientLightIntensity = value;
            }
        }

        /// <summary>
        /// LightColor reads and writes the ambient color field, while LightDiffuseColor handles the
        /// diffuse one.
        /// </summary>
        public Vector4 LightColor
        {
            get
            {
                return AmbientLightColor;
            }
            set
            {
                AmbientLightColor = value;
            }
        }

        public Vector3 CarStartingPoint
        {
            get
            {
                return CarStartLocation;
            }
            set
            {
                CarStartLocation = value;
            }
        }

        public int NumberofLaps
        {
            get
            {
                return DefaultNumberofLaps;
            }
            set
            {
                DefaultNumberofLaps = value;
            }
        }

        public string MusicCueName
        {
            get
            {
                return MusicCue;
            }
            set
            {
                MusicCue = value;
            }
        }
    }
}
