#region Using Statements

using System;
using SynapseGaming.LightingSystem.Core;
using Microsoft.Xna.Framework;
using Fentato.Engine;
#endregion

namespace Fentato.Engine
{
    public partial class Camera : Object
    {
        /// <summary>
        /// Fov is in radians, as the field comment says.
        /// </summary>
        private float fov;			// Camera view angle in radians.
        public float Fov
        {
            get { return fov; }
            set { fov = value; }
        }
        /// <summary>
        /// The spring and zoom factors below tune how the camera follows its target.
        /// </summary>
        private float camMinSpeed;	// used only in eased follow camera
        private float camSpringSpeed;
        public float CamSpringSpeed
        {
            get { return camSpringSpeed; }
            set { camSpringSpeed = value; }
        }
        private float camSnapDistance;
        private float camZoomInFactor;	// Zoom in spring toward the target
        private float camZoomOutFactor;	// Zoom out spring away from target
        
        public Vector3 Eye
        {
            get { return eye; }
        }

        public Vector3 LookAt
        {
            get { return lookAt; }
        }
        protected Vector3 eye;
        protected Vector3 lookAt;
        float height;
        float width;       
    }
}
