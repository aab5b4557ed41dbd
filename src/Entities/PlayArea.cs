/*
 * Runs one level of a chain-reaction dot game: it builds the level from StaticVariables data,
 * fills it with pooled floating dots and lets a gamepad move a cursor, drop modifiers and fire one
 * reacting dot. Each frame, Activity reads input and then moves the dots. It bounces them off the
 * level shapes and the screen rectangle and lets modifiers act on them. Once a dot has been fired,
 * it also spreads the reaction from dot to dot. Activity returns true when no reacting dots
 * remain, after which LevelPassedStatus compares dotsReacted with dotsNeeded; ResetPlayArea
 * rebuilds the same level and Destroy tears everything down.
 */
using System;
using System.Collections.Generic;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using FlatRedBall;
using FlatRedBall.Graphics;
using FlatRedBall.Graphics.Animation;
using FlatRedBall.Graphics.Model;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Math.Splines;
using FlatRedBall.Localization;
using FlatRedBall.Utilities;
using FlatRedBall.Instructions;
using FlatRedBall.Input;
using FlatRedBall.AI.Pathfinding;

using Reactions.Performance;

namespace Reactions.Entities
{
    class PlayArea
    {
        /// <summary>
        /// playing waits for the player to fire the first reacting dot with A; reacting adds
        /// dot-to-dot spreading and the end-of-level check.
        /// </summary>
        public enum GameState
        {
            playing,
            reacting,
        }

        /// <summary>
        /// Set by the D-pad; picks which PusherType a newly placed modifier gets and which way the
        /// cursor is rotated.
        /// </summary>
        public enum ModDirection
        {
            left,
            right,
            up,
            down,
        }

        private AnimationChainList animChainList;
        private string contentManagerName;
        private Scene ourScene;
        private GameState gameState;
        /// <summary>
        /// Layer of dotCamera; the cursor is drawn on it.
        /// </summary>
        private FlatRedBall.Graphics.Layer dotLayer;
        public bool DoneLoading;
        private PositionedObjectList<Modifier> modifiers;
        private Camera mainCamera;
        private Camera dotCamera;
        private ModDirection modDirection;
        /// <summary>
        /// Set from the level's modifiersAllowed and lowered by one for each modifier placed; at
        /// zero the X button does nothing.
        /// </summary>
        private int modsAvailable;
        /// <summary>
        /// Counts floating dots that joined the reaction; only ResetPlayArea sets it back to zero.
        /// </summary>
        private int dotsReacted;
        private int dotsNeeded;
        private bool gameOver;
        private int levelScore;
        private LevelData ourLevel;

        /// <summary>
        /// Rectangle with ScaleX 23 and ScaleY 13; A and X presses count only while the cursor is
        /// inside it, and stray floating dots are bounced back into it.
        /// </summary>
        private AxisAlignedRectangle screenContainer;
        /// <summary>
        /// Collision shapes loaded from the level's data file; floating dots bounce off them.
        /// </summary>
        private ShapeCollection levelPolies;

        //Store the gamepad controling this playarea
        InputObject gamePad;
        private Cursor nCursor;

        //Declare dot object pool
        PoolList<FaceDot> mPoolList = new PoolList<FaceDot>();

        //Declare recyleable variables
        PositionedObjectList<FaceDot> mFloatingDots = new PositionedObjectList<FaceDot>();
        /// <summary>
        /// The player's seed dot plus every floating dot that touched a reacting dot.
        /// </summary>
        PositionedObjectList<FaceDot> mReactingDots = new PositionedObjectList<FaceDot>();


        #region Properties
        public int DotsNeeded
        {
            get { return dotsNeeded; }
        }

        public int DotsReacted
        {
            get { return dotsReacted; }
        }

        public int LevelScore
        {
            get { return levelScore; }
        }

        public int ModsAvailable
        {
            get { return modsAvailable; }
        }

        public LevelData CurrentLevel
        {
            get { return ourLevel; }
        }

        public FlatRedBall.Math.Geometry.AxisAlignedRectangle ScreenContainer
        {
            get { return screenContainer; }
        }

        #endregion


        /// <summary>
        /// Order matters here: dotCamera and its layer must exist before the dots and cursor are
        /// built on them, and Initialize runs last because LevelBuilder needs the pool, the
        /// modifier list and the content manager name.
        /// </summary>
        public PlayArea(string ContentManagerName, ref InputObject GamePad)
        {
            contentManagerName = ContentManagerName;
            mainCamera = SpriteManager.Camera;
            dotCamera = new Camera(contentManagerName);
            dotCamera.Name = "dotCamera";
            dotLayer = dotCamera.AddLayer();
            SpriteManager.Cameras.Add(dotCamera);

            // The level's starting dots and the player's seed dot are all drawn from these 101
            // pre-built dots.
            for (int i = 0; i < 101; i++)
            {
                FaceDot newDot = new FaceDot(contentManagerName, ref dotCamera);
                mPoolList.AddToPool(newDot);
            }

            modifiers = new PositionedObjectList<Modifier>();
            gamePad = GamePad;
            nCursor = new Cursor(contentManagerName, dotLayer);
            modDirection = ModDirection.up;

            animChainList = FlatRedBallServices.Load<AnimationChainList>(@"Content/Animations/Modifier/Modifier", contentManagerName);

            // The rectangle is put on dotCamera's layer so it shares the dots' view.
            screenContainer = ShapeManager.AddAxisAlignedRectangle();
            screenContainer.ScaleX = 23;
            screenContainer.ScaleY = 13;
            ShapeManager.AddToLayer(screenContainer, dotCamera.Layer);

            Initialize();
        }

         
        /// <summary>
        /// Builds the current level, then centres both cameras on the screen rectangle at Z 40 so
        /// the play area is seen the same way by each.
        /// </summary>
        void Initialize()
        {
            LevelBuilder(StaticVariables.levelNumber);

            dotCamera.X = screenContainer.X;
            dotCamera.Y = screenContainer.Y;
            dotCamera.Z = 40;

            mainCamera.X = screenContainer.X;
            mainCamera.Y = screenContainer.Y;
            mainCamera.Z = 40;
        }

        /// <summary>
        /// Updates gameplay and checks the play area.
        /// </summary>
        /// 
        /// <returns>
        /// If the levels finished or not.
        /// </returns>
        public bool Activity()
        {      
            // Input runs first, so a seed dot fired this frame already switches the state and gets
            // updated by the reacting branch below in the same frame.
            HandleInput();
            // Cleared every frame, so only the reacting branch can make Activity return true.
            gameOver = false;

            switch (gameState)
            {
                case GameState.playing:
                    // No dot-to-dot check here, because no reacting dot exists before the player
                    // fires one.
                    DotActivity();
                    LevelCollisions();
                    ModifierCollisions();
                    break;

                case GameState.reacting:         
                    DotActivity();
                    LevelCollisions();
                    DotDotCollisions();
                    ModifierCollisions();
                    // Checked after the collisions so dots caught this frame are already counted
                    // in the reacting list.
                    gameOver = CheckLevelOver();
                    break;

                default:
                    break;
            }

            return gameOver;
        }

        /// <summary>
        /// Cleans up when destroyed.
        /// </summary>
        /// 
        public void Destroy()
        {
            // Dots are taken off the managers but not handed back to the pool; the loops walk
            // backwards over each list.
            for (int i = mFloatingDots.Count - 1; i >= 0; i--)
            {
                mFloatingDots[i].RemoveFromManagers();
            }

            if (mReactingDots.Count != 0)
            {
                for (int i = mReactingDots.Count - 1; i >= 0; i--)
                {
                    mReactingDots[i].RemoveFromManagers();
                }
            }

            if (modifiers.Count != 0)
            {
                for (int i = modifiers.Count - 1; i >= 0; i--)
                {
                    modifiers[i].Destroy();
                }
            }

            // levelPolies is loaded in LevelBuilder, which the constructor always runs, so it is
            // set by the time Destroy is called.
            levelPolies.RemoveFromManagers();
            nCursor.Destroy();
            ShapeManager.Remove(screenContainer);

            // The layer and camera added in the constructor are removed so they stop being drawn.
            SpriteManager.RemoveLayer(dotLayer);
            SpriteManager.Cameras.Remove(dotCamera);

            if (ourScene != null)
            {
                ourScene.RemoveFromManagers();
            }
        }

        /// <summary>
        /// Receives the direction for the mod.
        /// </summary>
        /// 
        public string ModifierDirectionString
        {
            // Maps the current direction to a display word; the last branch is reached only if
            // modDirection holds a value outside the four named ones.
            get
            {
                switch (modDirection)
                {
                    case ModDirection.down:
                        return "Down";

                    case ModDirection.up:
                        return "Up";

                    case ModDirection.right:
                        return "Right";

                    case ModDirection.left:
                        return "Left";

                    default:
                        return "Error in Get Function";
                }
            }
        }

        /// <summary>
        /// Builds the level based on previously stored LevelData information.
        /// </summary>
        /// <param name="idx">
        /// The index number of the level to build.
        /// </param>
        /// 
        private void LevelBuilder(int idx)
        {
            // Level numbers start at 1: levelNumber 1 reads gameLevels[0].
            ourLevel = StaticVariables.gameLevels[idx - 1];
            dotsNeeded = ourLevel.reactionsNeeded;

            // A background scene is loaded only when the level names a scene file; otherwise
            // ourScene keeps whatever it held before.
            if (ourLevel.levelSceneFile != "")
            {
                ourScene = FlatRedBallServices.Load<Scene>(ourLevel.levelSceneFile, contentManagerName);
                ourScene.AddToManagers(SpriteManager.Camera.Layer);
                // The scene is switched to manual updating once it is added.
                ourScene.ConvertToManuallyUpdated();
            }

            
            levelPolies = FlatRedBallServices.Load<ShapeCollection>(ourLevel.levelDataFile, contentManagerName);

            //Deactivates previously used dots.
            if (mFloatingDots.Count != 0)
            {
                // Hands each floating dot from the previous run back to the pool and takes it off
                // the managers before new ones are drawn.
                for (int i = mFloatingDots.Count - 1; i >= 0; i--)
                {
                    mPoolList.MakeUnused(mFloatingDots[i]);             
                    mFloatingDots[i].RemoveFromManagers();
                }
            }

            //Removes unused modifiers.
            if (modifiers.Count != 0)
            {
                // Modifiers placed in the previous run are destroyed.
                for (int i = modifiers.Count - 1; i >= 0; i--)
                {
                    modifiers[i].Destroy();
                }
            }

            modsAvailable = ourLevel.modifiersAllowed;
            // Draws the level's starting dots from the pool: startingDots 20 gives 20 floating
            // dots, leaving 81 of the 101 for later draws.
            for (int i = 0; i < ourLevel.startingDots; i++)
            {
                FaceDot newDot = mPoolList.GetNextAvailable();
                newDot.SetFloating();
                newDot.AddToManagers();
                mFloatingDots.Add(newDot);
            }
        }


        /// <summary>
        /// Checks for player input.
        /// </summary>
        /// 
        private void HandleInput()
        {
            //A button.
            if (gameState == GameState.playing && gamePad.IsKeyPressed(Xbox360GamePad.Button.A))
            {
                if (screenContainer.IsPointInside(ref nCursor.Position))
                {
                    FaceDot newDot = mPoolList.GetNextAvailable();
                    newDot.AddToManagers();
                    newDot.Position = nCursor.Position;
                    newDot.SetReacting();
                    mReactingDots.Add(newDot);
                    gameState = GameState.reacting;
                }                   
            }

            //X button.
            if (gameState == GameState.playing || gameState == GameState.reacting)
            {
                // Works in both states, but only while modifiers remain and only with the cursor
                // inside the screen rectangle; a press outside spends nothing.
                if (modsAvailable > 0 && gamePad.IsKeyPressed(Xbox360GamePad.Button.X))
                {
                    if (screenContainer.IsPointInside(ref nCursor.Position))
                    {
                        // Each branch copies the cursor's position and rotation, so the new
                        // modifier sits where the cursor is and faces the way it faces.
                        switch (modDirection)
                        {
                            case ModDirection.down:
                                Modifier downMod = new Modifier(contentManagerName,
                                    Modifier.PusherType.down, dotCamera);
                                downMod.Position = nCursor.Position;
                                downMod.RotationZ = nCursor.RotationZ;
                                modifiers.Add(downMod);
                                break;

                            case ModDirection.up:
                                Modifier upMod = new Modifier(contentManagerName,
                                    Modifier.PusherType.up, dotCamera);
                                upMod.Position = nCursor.Position;
                                upMod.RotationZ = nCursor.RotationZ;
                                modifiers.Add(upMod);
                                break;

                            case ModDirection.right:
                                Modifier rightMod = new Modifier(contentManagerName,
                                    Modifier.PusherType.right, dotCamera);
                                rightMod.Position = nCursor.Position;
                                rightMod.RotationZ = nCursor.RotationZ;
                                modifiers.Add(rightMod);
                                break;

                            case ModDirection.left:
                                Modifier leftMod = new Modifier(contentManagerName,
                                    Modifier.PusherType.left, dotCamera);
                                leftMod.Position = nCursor.Position;
                                leftMod.RotationZ = nCursor.RotationZ;
                                modifiers.Add(leftMod);
                                break;
                        }

                        // Lowered only after a modifier has actually been placed.
                        modsAvailable--;
                    }
                }
            }

            //D-pad Down.
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.DPadDown))
            {
                // D-pad presses set the direction and rotate the cursor to match: down 180
                // degrees, up 360 (the same as 0), left 90, right 270.
                modDirection = ModDirection.down;
                nCursor.RotationZ = MathHelper.ToRadians(180);
            }

            //D-pad Up.
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.DPadUp))
            {
                modDirection = ModDirection.up;
                nCursor.RotationZ = MathHelper.ToRadians(360);
            }

            //D-pad Left.
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.DPadLeft))
            {
                modDirection = ModDirection.left;
                nCursor.RotationZ = MathHelper.ToRadians(90);
            }

            //D-pad Right.
            if (gamePad.IsKeyPressed(Xbox360GamePad.Button.DPadRight))
            {
                modDirection = ModDirection.right;
                nCursor.RotationZ = MathHelper.ToRadians(270);
            }



            // Keeps the cursor on screen: if it comes within its own ScaleY of dotCamera's top
            // edge at its depth, it is snapped a further 0.5 inside; otherwise its speed follows
            // the stick.
            if (nCursor.Y > dotCamera.AbsoluteTopYEdgeAt(nCursor.Z) - nCursor.VisibleRepresentation.ScaleY)
            {
                nCursor.Y = dotCamera.AbsoluteTopYEdgeAt(nCursor.Z) - nCursor.VisibleRepresentation.ScaleY - 0.5f;

            }
            else
            {
                // Velocity is the stick value times 20, so a stick Y of 0.5 gives a YVelocity of
                // 10; the stick is read from InputManager by StaticVariables.playerIndex, not from
                // gamePad.
                nCursor.YVelocity = FlatRedBall.Input.InputManager.Xbox360GamePads[StaticVariables.playerIndex].LeftStick.Position.Y * 20;
            }

            // The same clamp at the bottom edge; its else branch sets YVelocity again from the
            // stick, so snapping at the top does not stop vertical motion.
            if (nCursor.Y < dotCamera.AbsoluteBottomYEdgeAt(nCursor.Z) + nCursor.VisibleRepresentation.ScaleY)
            {
                nCursor.Y = dotCamera.AbsoluteBottomYEdgeAt(nCursor.Z) + nCursor.VisibleRepresentation.ScaleY + 0.5f;
            }
            else
            {
                nCursor.YVelocity = FlatRedBall.Input.InputManager.Xbox360GamePads[StaticVariables.playerIndex].LeftStick.Position.Y * 20;
            }

            // The same clamp for the right edge, using the cursor's ScaleX.
            if (nCursor.X > dotCamera.AbsoluteRightXEdgeAt(nCursor.Z) - nCursor.VisibleRepresentation.ScaleX)
            {
                nCursor.X = dotCamera.AbsoluteRightXEdgeAt(nCursor.Z) - nCursor.VisibleRepresentation.ScaleX - 0.5f;

            }
            else
            {
                nCursor.XVelocity = FlatRedBall.Input.InputManager.Xbox360GamePads[StaticVariables.playerIndex].LeftStick.Position.X * 20;
            }

            // Left edge clamp; its else branch sets XVelocity again from the stick, as the bottom
            // check does for Y.
            if (nCursor.X < dotCamera.AbsoluteLeftXEdgeAt(nCursor.Z) + nCursor.VisibleRepresentation.ScaleX)
            {
                nCursor.X = dotCamera.AbsoluteLeftXEdgeAt(nCursor.Z) + nCursor.VisibleRepresentation.ScaleX + 0.5f;

            }
            else
            {
                nCursor.XVelocity = FlatRedBall.Input.InputManager.Xbox360GamePads[StaticVariables.playerIndex].LeftStick.Position.X * 20;
            }

        }

        /// <summary>
        /// Calls the respective activity methods for floating and reacting dots.
        /// </summary>
        /// 
        private void DotActivity()
        {
            // Propagate activity to floating dots..
            foreach (FaceDot d in mFloatingDots)
            {
                // Both lists are updated every frame in both states; the reacting list is empty
                // until the seed dot is fired.
                d.Activity();
            }

            // Propagate activity to reacting dots..
            foreach (FaceDot d in mReactingDots)
            {
                d.Activity();
            }
        }

        /// <summary>
        /// Contains the level-wide collision checks.
        /// </summary>
        /// 
        private void LevelCollisions()
        {
            // collide all floating dots against any level polys, and block all dots from leaving the play area.
            foreach (FaceDot d in mFloatingDots)
            {
                // Only floating dots are tested against the level shapes and the screen rectangle;
                // reacting dots are not.
                if (!levelPolies.IsEmpty)
                {
                    levelPolies.CollideAgainstBounce(d.Collision, 1, 0, 1);
                }

                // Only a dot more than 12 units from the origin on either axis is pushed back into
                // the screen rectangle.
                if (d.X < -12f || d.X > 12f || d.Y < -12f || d.Y > 12f)
                {
                    d.Collision.KeepThisInsideOfBounce(screenContainer);
                }
            }
        }

        /// <summary>
        /// Handles collisions specifically related to the modifiers.
        /// </summary>
        /// 
        private void ModifierCollisions()
        {
            // Track floating dots and modifier collisions. If a collision occurs on either list, change the direction of the dot.
            if (modifiers.Count != 0)
            {
                // Acceleration is cleared each frame before the modifier checks, but only when at
                // least one modifier exists, so any acceleration lasts only for frames in which it
                // is set again.
                for (int i = 0; i <= mFloatingDots.Count - 1; i++)
                {
                    mFloatingDots[i].Acceleration = Vector3.Zero;

                    foreach (Modifier m in modifiers)
                    {
                        // Only dots still marked floating are turned by a modifier; each
                        // overlapping modifier gets its turn on the dot.
                        if (mFloatingDots[i].dotStatus == FaceDot.DotStatus.floating && mFloatingDots[i].Collision.CollideAgainst(m.Collision))
                        {
                            m.ChangeDirection(mFloatingDots[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Data management for when a property reaction occurs.
        /// </summary>
        /// 
        private void DotDotCollisions()
        {
            // Cleanup dead dots
            for (int i = mReactingDots.Count - 1; i >= 0; i--)
            {
                // Dead reacting dots are handed back to the pool and taken off the managers.
                if (mReactingDots[i].dotStatus == FaceDot.DotStatus.dead)
                {
                    mPoolList.MakeUnused(mReactingDots[i]);
                    mReactingDots[i].RemoveFromManagers();
                }
            }


            // Walks backwards because RemoveAt shifts the later dots down. Adding to mReactingDots
            // inside its own foreach is followed at once by break, so the loop never goes on over
            // the changed list.
            for (int a = mFloatingDots.Count - 1; a >= 0; a--)
            {
                foreach (FaceDot r in mReactingDots)
                {
                    if (mFloatingDots[a].Collision.CollideAgainst(r.Collision))
                    {
                        // The caught dot is marked to start reacting and moved from the floating
                        // list to the reacting list; with 5 dots caught in one frame, dotsReacted
                        // goes up by 5.
                        mFloatingDots[a].dotStatus = FaceDot.DotStatus.startReaction;
                        mReactingDots.Add(mFloatingDots[a]);
                        mFloatingDots.RemoveAt(a);
                        dotsReacted++;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Level victory condition.
        /// </summary>
        /// 
        private bool CheckLevelOver()
        {
            // The level ends once the reacting list holds no dots.
            bool gameOver = false;

            if (mReactingDots.Count <= 0)
            {
                gameOver = true;
            }

            return gameOver;
        }

        /// <summary>
        /// Checks required dot count vs level threshold to determine the levels success/failure.
        /// </summary>
        /// <returns>
        /// Success/failure of the level.
        /// </returns>
        /// 
        public bool LevelPassedStatus()
        {
            // Passed when enough dots reacted: dotsNeeded 10 and dotsReacted 12 returns true,
            // dotsReacted 9 returns false.
            if (dotsReacted >= dotsNeeded)
            {
                return true;
            }

            return false;



        }

        /// <summary>
        /// Resets the play area and starts the level over again.
        /// </summary>
        /// 
        public void ResetPlayArea()
        {
            // The old scene is taken off the managers first, because LevelBuilder may load and add
            // a new one.
            if (ourScene != null)
            {
                ourScene.RemoveFromManagers();
            }

            // Rebuilds from the same levelNumber, then zeroes the reaction count.
            LevelBuilder(StaticVariables.levelNumber);
            dotsReacted = 0;

            // A garbage collection is forced before play resumes.
            System.GC.Collect();
            // Back to playing so the A button can fire a new seed dot.
            gameState = GameState.playing;
        }
    }
}
