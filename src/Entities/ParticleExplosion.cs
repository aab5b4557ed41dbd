/*
 * Sets up a FlatRedBall particle emitter that bursts star particles out from a single point. The
 * constructor fixes the emission and particle settings and picks one of five star textures at
 * random for the particle blueprint. StartEmit fires one burst through Emit, and Destroy removes
 * the emitter from the SpriteManager.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using FlatRedBall;
using FlatRedBall.Input;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Graphics.Particle;
using FlatRedBall.Instructions;
using FlatRedBall.AI.Pathfinding;
using Reactions.Entities;

namespace Reactions.Entities
{
    class ParticleExplosion : FlatRedBall.Graphics.Particle.Emitter
    {
        #region Fields
        FlatRedBall.Camera CameraToUse;
        #endregion

        #region Methods
        
        public ParticleExplosion (string ContentManagerName, ref Camera cameraToUse)
        {
            CameraToUse = cameraToUse;

            AreaEmission = FlatRedBall.Graphics.Particle.Emitter.AreaEmissionType.Point;

            // Each call to StartEmit releases 20 particles at once.
            NumberPerEmission = 20;

            // Particles are removed when their alpha reaches zero, so the AlphaRate below decides
            // how long each one stays visible.
            RemovalEvent = RemovalEventType.Alpha0;

            EmissionSettings.ScaleX = 1f;

            EmissionSettings.ScaleY = 1f;
            
            EmissionSettings.AlphaRate = -1f;

            EmissionSettings.Drag = 1f;

            // A radial range spreads the particle velocities around the emission point, scaled by
            // RadialVelocityRange, while Drag slows them over time.
            EmissionSettings.VelocityRangeType = RangeType.Radial;

            EmissionSettings.RadialVelocityRange = 15f;

            EmissionSettings.RotationZVelocityRange = 6f;

            // The upper bound of Next is exclusive, so randomStar runs from 1 to 5 and every case
            // below is equally likely. The default branch leaves the blueprint texture unchanged.
            int randomStar = FlatRedBallServices.Random.Next(1, 6);

            switch (randomStar)
            {
                case 1: this.ParticleBlueprint.Texture = FlatRedBallServices.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Content/Sprites/ParticleSprites/star-08", ContentManagerName); break;
                case 2: this.ParticleBlueprint.Texture = FlatRedBallServices.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Content/Sprites/ParticleSprites/star-02", ContentManagerName); break;
                case 3: this.ParticleBlueprint.Texture = FlatRedBallServices.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Content/Sprites/ParticleSprites/star-04", ContentManagerName); break;
                case 4: this.ParticleBlueprint.Texture = FlatRedBallServices.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Content/Sprites/ParticleSprites/star-01", ContentManagerName); break;
                case 5: this.ParticleBlueprint.Texture = FlatRedBallServices.Load<Microsoft.Xna.Framework.Graphics.Texture2D>(@"Content/Sprites/ParticleSprites/star-11", ContentManagerName); break;

                default: break;
            }


        }



        public override void Initialize()
        {
            base.Initialize();
        }
              
        public void StartEmit()
        {
            this.Emit();
        }


        #endregion

        #region Methods

        /// <summary>
        /// Takes this emitter out of the SpriteManager's managed emitters once the explosion is no
        /// longer needed.
        /// </summary>
        public void Destroy()
        {
            SpriteManager.RemoveEmitter(this);
        }

        #endregion



    }
}
