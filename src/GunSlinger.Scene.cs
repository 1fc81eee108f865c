/*
 * Draws the level pieces, the boss level and its hat, the first-person revolver and hand, and the
 * sky and ground panels, and keeps the cloud positions and a list of placed level cubes up to
 * date. Scene_Draw reads arrSceneToDraw to choose rows of the Scene table. Draw_Model_preparation
 * turns each row's model index into a full or dummy model and adjusts dummy turns, then Draw_Model
 * sets world, view and projection on each BasicEffect. DrawRevolver derives the gun's pitch and
 * drop from the reload, shoot, hide and rise counters. Update_Sky moves the cloud positions that
 * Draw_Sky reads, and the draws read the shared view and projection fields, so those must be
 * current first.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using EasyStorage;
using Microsoft.Xna.Framework.GamerServices;
using SkinnedModel;
using Microsoft.Xna.Framework.Content;

namespace GunSlinger
{
    public partial class GunSlinger : Microsoft.Xna.Framework.Game
    {

        /// <summary>
        /// Picks what to draw each frame. On a boss level only the boss level model is drawn;
        /// otherwise each Scene row j is drawn according to arrSceneToDraw[j]. Column 0 of a row is
        /// passed as the model index, columns 1 and 2 as X and Z, and column 11 as the turn about
        /// Y.
        /// </summary>
        private void Scene_Draw()
        {
            if (IsBossLevel)
            {
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
                // The boss level uses a fixed turn of -0.051, scale 0.15 and origin (288, 0, 13),
                // not the BossRotation and BossLevelCoord used below.
                Draw_Model(BossLevel, -0.051f, 0.15f, new Vector3(288f, 0f, 13f));
            }
            else {
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
                // When this flag is set, the boss level is drawn alongside the normal parts at its
                // own turn and position.
                if (BossLeveleIsShown)
                {
                    Draw_Model(BossLevel, BossRotation, 0.15f, BossLevelCoord);
                }

                int i = 0;
                // Rebuilt each frame as a text list of the drawn rows; for example, row 2 at state
                // 1 and row 5 at state 2 give "2 | 5 f | ".
                LevelsOnScreen = "";

                for (int j = 0; j < MaxNumSceneParts; j++)
                {
                    // State 1 draws the full lit part at scale 0.1, or the dummy at 0.5 when
                    // testLevel is set. State 2 always draws the dummy at 0.5, and any other state
                    // skips the row.
                    if (arrSceneToDraw[j] == 1)
                    {
                        LevelsOnScreen += j.ToString() + " | ";
                        if (testLevel)
                        {
                            Draw_Model_preparation(true, (int)Scene[j, 0], Scene[j, 11], 0.5f, Scene[j, 1], Scene[j, 2]);
                        }
                        else
                        {
                            
                            Draw_Model_preparation(false, (int)Scene[j, 0], Scene[j, 11], 0.1f, Scene[j, 1], Scene[j, 2]);
                        }
                        i++;
                    }
                    else if (arrSceneToDraw[j] == 2)
                    {
                        LevelsOnScreen += j.ToString() + " f | ";
                        
                        Draw_Model_preparation(true, (int)Scene[j, 0], Scene[j, 11], 0.5f, Scene[j, 1], Scene[j, 2]);
                    }
                }
                   
            }
            // The blend state is left NonPremultiplied for whatever is drawn next, while depth and
            // sampler states stay as set above.
            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
        }

        private void draw_Flevel() { 
            
        }

        /// <summary>
        /// Unlike Draw_Model, the mesh is first turned 1.562 radians about X, then about Y, and
        /// only then scaled per axis. So scaleX, scaleY and scaleZ act along world axes after both
        /// turns, before the move to transl.
        /// </summary>
        private void Draw_Model_flevel(Model mod, float rotY, float scaleX, float scaleY, float scaleZ, Vector3 transl)
        {
            foreach (ModelMesh mesh in mod .Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.World = Matrix.CreateRotationX(1.562f) * Matrix.CreateRotationY(rotY) * Matrix.CreateScale(scaleX, scaleY, scaleZ) * Matrix.CreateTranslation(transl);

                    effect.View  = view;
                    effect.Projection = projection;
                    effect.TextureEnabled = true;

                }
                mesh.Draw();

            }
        }



        /// <summary>
        /// Draws a model with its BasicEffects: turned about Y, scaled, then moved to transl. The
        /// caller sets the blend and depth state.
        /// </summary>
        private void Draw_Model(Model mod, float rotY, float scale, Vector3 transl, bool light = true)
        {
            // Each effect of each mesh gets the same world matrix, view and projection, so all
            // meshes of the model move together.
            foreach (ModelMesh mesh in mod.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // EnableDefaultLighting switches lighting on, so the next line must follow it
                    // for light false to turn lighting off.
                    effect.EnableDefaultLighting();
                    effect.LightingEnabled = light;
                    // Turn, then uniform scale, then translation, so transl itself is not scaled:
                    // with scale 0.1 and transl (20, 0, 30), the model's origin lands at (20, 0,
                    // 30) and the rest shrinks around that point.
                    effect.World = Matrix.CreateRotationY(rotY) * Matrix.CreateScale(scale) * Matrix.CreateTranslation(transl);
                    effect.View = view;
                    effect.Projection = projection;
                    effect.TextureEnabled = true;
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// Same as Draw_Model, with lighting turned off after the default lights are set.
        /// </summary>
        private void Draw_Model_NoLight(Model mod, float rotY, float scale, Vector3 transl)
        {
            Draw_Model(mod, rotY, scale, transl, false);
        }

        /// <summary>
        /// Draws the hat again at another place. The effects keep the camera and lighting that
        /// the first hat of the pass set through Draw_Model, so only the world changes.
        /// </summary>
        private void Draw_Model_hat(float rotY, float scale, Vector3 transl)
        {
            foreach (ModelMesh mesh in Hat.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateRotationY(rotY) * Matrix.CreateScale(scale) * Matrix.CreateTranslation(transl);
                }
                mesh.Draw();
            }
        }

        /// <summary>
        /// On the boss level the boss wears a hat that follows its position and turn: the
        /// sombrero, the grey hat and the bowler in turn by level.
        /// </summary>
        private void Draw_Boss_Hat()
        {
            if (IsBossLevel)
            {
                Model bossHat = Hat_Sombr;
                // Example: LevelSelected 5 gives 5 % 3 = 2, the grey hat; 6 gives 0, Hat_Cotel; 4
                // gives 1, so the sombrero stays.
                if (LevelSelected % 3 == 2)
                    bossHat = Hat_Grey;
                if (LevelSelected % 3 == 0)
                    bossHat = Hat_Cotel;
                // The hat uses scale 1.44, the boss's own Y turn, and a position 4 units above the
                // boss.
                Draw_Model(bossHat, boss.RotationY, 1.44f, new Vector3(boss.PosX, boss.PosY + 4f, boss.PosZ));
            }
        }

        /// <summary>
        /// Chooses rows by player position instead of arrSceneToDraw. A row with a model index
        /// above 0 is drawn when the player is inside its Roads box, and so are the rows it names
        /// in columns 7 to 10.
        /// </summary>
        private void Scene_Draw_old()
        {
            if (IsBossLevel)
            {
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
                Draw_Model(BossLevel, -0.051f, 0.15f, new Vector3(288f, 0f, 13f));
            }
            else
            {
                // One flag per row, cleared on each call, so a row named as a neighbour by several
                // flagged rows is still drawn once.
                bool[] arr = new bool[15];
                for (int i = 0; i < 15; i++) {
                    arr[i] = false;
                }
                int length1 = Scene.GetLength(0);
                for (int j = 0; j < length1; j++)
                {
                    if (Scene[j, 0] > 0 && CheckIfPlayerOnScene2(j))
                    {
                        arr[j] =  true;
                        // A value of -1 or less in columns 7 to 10 means no neighbour; other
                        // values are cast to row indices.
                        if (Scene[j, 7] > -1)
                            arr[(int)Scene[j, 7]] = true;
                        if (Scene[j, 8] > -1)
                            arr[(int)Scene[j, 8]] = true;
                        if (Scene[j, 9] > -1)
                            arr[(int)Scene[j, 9]] = true;
                        if (Scene[j, 10] > -1)
                            arr[(int)Scene[j, 10]] = true;
                       
                    }
                }
                GraphicsDevice.BlendState = BlendState.Opaque;
                GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;
                // Here the boss level is drawn on every non-boss frame, whether or not
                // BossLeveleIsShown is set.
                Draw_Model(BossLevel, BossRotation, 0.15f, BossLevelCoord);
                for (int j = 0; j < length1; j++)
                {
                    if (arr[j])
                    {
                        // Every flagged row is drawn as a dummy at scale 0.1.
                        Draw_Model_preparation(true, (int)Scene[j, 0], Scene[j, 11], 0.1f, Scene[j, 1], Scene[j, 2]);
                    }
                }
            }
            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
        }

        /// <summary>
        /// Draws the MuzzleFlash model for Scene row Num, 6 units along X from the row's X and 5
        /// units up, turned by the row's column 11 value.
        /// </summary>
        private void Draw_False_Level(int Num)
        {
            Vector3 pos = new Vector3(Scene[Num, 1] + 6, 5, Scene[Num, 2]);
            foreach (ModelMesh mesh in MuzzleFlash.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();

                    effect.SpecularColor = new Vector3(0.6f, 0.4f, 0.2f);
                    effect.LightingEnabled = true;
                    effect.DiffuseColor = new Vector3(0.64f, 0.64f, 0.64f);
                    effect.SpecularPower = 8;
                    effect.AmbientLightColor = new Vector3(0.6f, 0.4f, 0.2f);

                    // Here the scale comes before the turn, so the 27.3 by 11.2 stretch follows
                    // the mesh's own axes and then turns with it.
                    effect.World = Matrix.CreateScale(new Vector3(27.3f, 11.2f, 1)) * Matrix.CreateRotationY(Scene[Num, 11]) * Matrix.CreateTranslation(pos);

                    effect.View = view;
                    effect.Projection = projection;
                    effect.TextureEnabled = true;
                }
                mesh.Draw();

            }
        }

        private bool CheckIfPlayerOnScene2(int i)
        {
            // Roads[i].W and X form one 2D corner and Y and Z the other, and the player's world
            // translation is tested against that box.
            if (CheckIfInBox(new Vector2(Roads[i].W, Roads[i].X), new Vector2(Roads[i].Y, Roads[i].Z), world.Translation))
                return true;
            return false;
        }

        /// <summary>
        /// Maps a model index to a full model or its dummy counterpart, with Dummy choosing the
        /// dummy. Indices 1 to 7 and 51 to 53 are handled, and any other index draws nothing. For
        /// indices 3, 4, 5 and 51, the dummy is drawn at val, chosen by exact float comparison of
        /// rotY. Only turns stored exactly as these literals match, and val starts at 0, so an
        /// unmatched turn draws that dummy unturned.
        /// </summary>
        private void Draw_Model_preparation(bool Dummy, int IndModel, float rotY, float scale, float coorX, float coorZ)
        {
            float val = 0f;
            
            if (IndModel == 1)
            {
                // For index 1 the dummy is drawn unlit, while the index 2 dummy below keeps
                // lighting.
                if (Dummy)
                    Draw_Model_NoLight(lPart1d, rotY, scale, new Vector3(coorX, 0f, coorZ));
                else
                    Draw_Model(lPart1, rotY, scale, new Vector3(coorX, 0f, coorZ));
            }
            if (IndModel == 2)
            {
                if (Dummy)
                    Draw_Model(lPart2d, rotY, scale, new Vector3(coorX, 0f, coorZ));
                else
                    Draw_Model(lPart2, rotY, scale, new Vector3(coorX, 0f, coorZ));
            }
            if (IndModel == 3)
            {
                if (Dummy)
                {
                    // Example: a turn of -1.62 draws the dummy at 3.15 and one unit further along
                    // X. This dummy is always drawn at scale 0.5, whatever scale is passed in.
                    if (rotY == -1.62f) { val = 3.15f; coorX++; }
                    if (rotY == 1.52f) { val = -0.05f; }
                    if (rotY == 3.09f) { val = 1.52f; }
                    if (rotY == -0.05f) { val = -1.62f; }
                    Draw_Model_NoLight(lPart3d, val, 0.5f, new Vector3(coorX, 0, coorZ));
                }
                else
                    Draw_Model(lPart3, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
            if (IndModel == 4)
            {
                if (Dummy)
                {
                    // Any turn of 3 or more maps to 1.52, and 1.52 maps to -0.052; other turns
                    // leave val at 0.
                    if (rotY >= 3f) { val = 1.52f; }
                    if (rotY == 1.52f) { val = -0.052f; }
                    Draw_Model(lPart4d, val, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart4, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
            if (IndModel == 6)
            {
                if (Dummy)
                {
                    // Only -0.05 is changed, to 0; other turns are used as given.
                    if (rotY == -0.05f) { rotY = 0.0f; }
                    Draw_Model(lPart6d, rotY, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart6, rotY, scale, new Vector3(coorX, 0f, coorZ));
            }
            if (IndModel == 5)
            {
                if (Dummy)
                {
                    // Checked in order: -0.052 becomes 3.14 with a shift of 0.6 on X and 0.2 on Z,
                    // 1.52 becomes -1.62, and anything at or below -1.6 becomes 1.52. The tests
                    // read rotY, not val, so a new value is never tested again.
                    if (rotY == -0.052f) { val = 3.14f; coorZ += 0.2f; coorX += 0.6f; }
                    if (rotY == 1.52f) { val = -1.62f; }
                    if (rotY <= -1.6f) { val = 1.52f; }
                    Draw_Model(lPart5d, val, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart5, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
            if (IndModel == 51)
            {
                if (Dummy)
                {
                    if (rotY == -1.62f) { val = 3.09f; }
                    if (rotY == 1.52f) { val = -1.62f; }
                    if (rotY >= 3f) { val = -0.052f; }
                    // This range catches both -0.05 and -0.052 and maps them to 3.09, the same as
                    // -1.62.
                    if (rotY <= -0.05f && rotY >= -0.06f) { val = 3.09f; }
                    Draw_Model(lPart51d, val, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart51, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
             if (IndModel == 52)
             {
                if (Dummy)
                {
                    // Here rotY itself is replaced. For example, 1.52 becomes -1.57 with a 0.7
                    // shift along X, and the following test for -0.052 then no longer matches.
                    if (rotY == 1.52f) { rotY = -1.57f; coorX += 0.7f; }
                    if (rotY == -0.052f) { rotY = 3.09f; }
                    Draw_Model(lPart52d, rotY, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart52, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
             if (IndModel == 53)
            {
                if (Dummy)
                {
                    // Each new value fails the tests after it, so one input makes at most one
                    // change: 1.52 to -1.57, -1.62 to 1.52, and 3 or more to -0.052.
                    if (rotY == 1.52f) { rotY = -1.57f; }
                    if (rotY == -1.62f) { rotY = 1.52f; }
                    if (rotY >= 3f) { rotY = -0.052f; }
                    Draw_Model(lPart53d, rotY, scale, new Vector3(coorX, 0f, coorZ));
                }
                else
                    Draw_Model(lPart53, rotY, scale, new Vector3(coorX, 0, coorZ));
            }
            if (IndModel == 7)
            {
                if (Dummy)
                {
                    Draw_Model(lPart7d, rotY, scale, new Vector3(coorX, 0, coorZ));
                 }
                 else
                    Draw_Model(lPart7, rotY, scale, new Vector3(coorX, 0, coorZ));
            }

        }
        /// <summary>
        /// Draws the revolver and then the hand at the player position, turned by the camera yaw
        /// cameraRotation and by a pitch. The pitch starts as cameraRotationZ and is changed by the
        /// reload, shoot and hide or rise blocks in that order, each later block overriding the
        /// earlier ones.
        /// </summary>
        private void DrawRevolver()
        {
            Vector3 modelPosition = world.Translation;
            float drop = 0f;
            float tiltStep = 0;
            float pitch = cameraRotationZ;

            // A reload is shown only when not shooting. If both flags are set, the shoot block
            // below sets the pitch and drop stays 0.
            if (IsReloading && !IsShoot)
            {
                tiltStep = 0.02f;
                // The tilt and drop grow during the first half of the reload and shrink during the
                // second half. For example, with DefaultTimeToReload at 20 and TimeToReload at 15,
                // the elapsed time is 5, so pitch is cameraRotationZ - 0.2 and drop is 0.5.
                if (TimeToReload > DefaultTimeToReload / 2)
                {
                    pitch = cameraRotationZ - 2 * tiltStep * (DefaultTimeToReload - TimeToReload);
                    drop = (DefaultTimeToReload - TimeToReload) * 0.1f;
                }
                else {
                    pitch = cameraRotationZ - 2 * tiltStep * (TimeToReload);
                    drop = TimeToReload * 0.1f;
                }
                // These six cases override the formula for the first ticks of a reload. Each one
                // is one step of 2 * tiltStep further than the formula gives, so for elapsed time k
                // the tilt is 2 * tiltStep * (k + 1).
                if (TimeToReload == DefaultTimeToReload)
                {
                    pitch = cameraRotationZ - 2 * tiltStep;
                }
                if (TimeToReload == DefaultTimeToReload - 1)
                {
                    pitch = cameraRotationZ - 4 * tiltStep;
                }
                if (TimeToReload == DefaultTimeToReload - 2)
                {
                    pitch = cameraRotationZ - 6 * tiltStep;
                }
                if (TimeToReload == DefaultTimeToReload - 3)
                {
                    pitch = cameraRotationZ - 8 * tiltStep;
                }
                if (TimeToReload == DefaultTimeToReload - 4)
                {
                    pitch = cameraRotationZ - 10 * tiltStep;
                }
                if (TimeToReload == DefaultTimeToReload - 5)
                {
                    pitch = cameraRotationZ - 12 * tiltStep;
                }

            }
            // The recoil kicks up and settles as TimeToShoot counts down from 6 to 1. Outside that
            // range tiltStep stays 0, so the gun shows no tilt.
            if (IsShoot)
            {
                //Shoot effect
                if (TimeToShoot == 6) { tiltStep = 0.01f; }
                if (TimeToShoot == 5) { tiltStep = 0.02f; }
                if (TimeToShoot == 4) { tiltStep = 0.03f; }
                if (TimeToShoot == 3) { tiltStep = 0.03f; }
                if (TimeToShoot == 2) { tiltStep = 0.02f; }
                if (TimeToShoot == 1) { tiltStep = 0.01f; }

                // Example: at TimeToShoot 4, tiltStep 0.03 raises the pitch 0.06 above the camera
                // pitch.
                pitch = cameraRotationZ + 2 * tiltStep;
            }
            else
            {
                // With neither shooting nor reloading, the gun follows the camera pitch exactly.
                if (!IsReloading)
                {
                    pitch = cameraRotationZ;
                }
            }
            // Hiding and rising override both recoil and reload. tiltSteps is negative while hiding
            // and positive while rising, at 0.05 radians per tick.
            if (TimeToHide > 0 | TimeToRise > 0)
            {
                int tiltSteps;
                // Example: TimeToHide 3 gives tiltSteps -3 and a pitch 0.15 below the camera.
                // TimeToHide wins when both counters are above 0.
                if (TimeToHide > 0) tiltSteps = -TimeToHide;
                else tiltSteps = TimeToRise;

                tiltStep = 0.05f;
                pitch = cameraRotationZ + tiltSteps * tiltStep;
            }

            // The gun and hand are drawn only while the player is not hiding and neither the hide
            // nor the rise counter is running.
            if (!PlayerHidding && TimeToHide == 0 && TimeToRise == 0)
            {
                Quaternion rotation = Quaternion.CreateFromAxisAngle(new Vector3(0f, 1, 0), cameraRotation)
                                        * Quaternion.CreateFromAxisAngle(new Vector3(1, 0f, 0), pitch)
                                        ;

                // When RevolverShown1 is set, neither the gun nor the hand is drawn.
                if (!RevolverShown1)
                {
                    // The gun sits 1.32 units above the player position and is lowered by drop during
                    // a reload.
                    modelPosition.Y += 1.32f;
                    if (IsReloading)
                    {
                        modelPosition.Y -= drop;
                    }

                    // The gun is drawn solid with depth testing. The blend state goes back to
                    // NonPremultiplied right after, but depth testing stays on for the hand.
                    GraphicsDevice.BlendState = BlendState.Opaque;
                    GraphicsDevice.DepthStencilState = DepthStencilState.Default;
                    GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

                    foreach (ModelMesh mesh in RevolverModel.Meshes)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            effect.EnableDefaultLighting();
                            effect.SpecularPower = 64;
                            effect.SpecularColor = new Vector3(1.0f, 1, 1);
                            effect.DiffuseColor = new Vector3(0.5f, 0.5f, 0.5f);
                            // The fixed turns of -90° about X, -20° about Z and 90° about Y orient
                            // the mesh before the camera rotation is applied. It is then scaled to
                            // 0.15 and moved, so the gun keeps its pose relative to the view as
                            // the camera turns.
                            effect.World = Matrix.CreateRotationX(MathHelper.ToRadians(-90f)) * Matrix.CreateRotationZ(MathHelper.ToRadians(-20f))
                                * Matrix.CreateRotationY(MathHelper.ToRadians(  90f)) *
                                 Matrix.CreateFromQuaternion(rotation) *
                                Matrix.CreateScale(0.15f) *
                                Matrix.CreateTranslation(modelPosition);

                            effect.View = view;
                            effect.Projection = projection;
                        }

                        mesh.Draw();
                    }

                    GraphicsDevice.BlendState = BlendState.NonPremultiplied;

                    // The position carries over from the revolver. The hand ends up 0.23 higher,
                    // and during a reload drop is subtracted a second time, so it is lowered by
                    // 2 * drop in total.
                    modelPosition.Y += 0.23f;
                    if (IsReloading)
                    {
                        modelPosition.Y -= drop;
                    }

                    foreach (ModelMesh mesh in Hand.Meshes)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            effect.EnableDefaultLighting();

                            effect.DiffuseColor = new Vector3(1.0f, 1, 1);
                            // The hand gets its own fixed turns and a scale of 0.07, but the same
                            // camera rotation as the gun, so the two turn together.
                            effect.World = Matrix.CreateRotationY(MathHelper.ToRadians(   + -90f)) * Matrix.CreateRotationZ(MathHelper.ToRadians(-90f))
                                * Matrix.CreateRotationY(MathHelper.ToRadians(  70f)) *
                                Matrix.CreateFromQuaternion(rotation) *
                                Matrix.CreateScale(0.07f) *
                                Matrix.CreateTranslation(modelPosition);

                            effect.View = view;
                            effect.Projection = projection;
                        }

                        mesh.Draw();
                    }
                }

            }


        }

        /// <summary>
        /// While clouds1.X is 0, both cloud rows are placed at the player's X minus 100 and height
        /// 100, one at the player's Z plus 100 and one at Z minus 500. After that, both drift 0.1
        /// along Z per call.
        /// </summary>
        private void Update_Sky()
        {
            if (clouds1.X == 0)
            {
                clouds1 = new Vector3(world.Translation.X-100,100,world.Translation.Z + 100);
                clouds11 = new Vector3(world.Translation.X-100, 100, world.Translation.Z - 500);

            }
            else {
                clouds1.Z += 0.1f;
                clouds11.Z += 0.1f;
            }

            // A cloud that reaches Z 600 wraps back to 500 below the player's Z. Example: with the
            // player at Z 20, clouds1 starts at 120, needs 4800 calls to reach 600, then jumps to
            // -480.
            if (clouds11.Z >= 600)
            {
                clouds11.Z = world.Translation.Z - 500;
            }
            if (clouds1.Z >= 600)
            {
                clouds1.Z = world.Translation.Z - 500;
            }
            // The second pair copies the first pair 300 units further along X, so all four clouds
            // move together.
            clouds21 = new Vector3(clouds11.X + 300, clouds11.Y, clouds11.Z);
            clouds2 = new Vector3(clouds1.X + 300, clouds1.Y, clouds1.Z);
        }

        /// <summary>
        /// Draws the MuzzleFlash mesh five times as flat panels of 640 by 466: once at grnd with
        /// CloudsMap5, then at the four cloud positions with CloudsMap1. With depth off, draw order
        /// alone decides what covers these panels. Blend returns to NonPremultiplied at the end,
        /// but depth stays off and culling stays counter-clockwise for the caller.
        /// </summary>
        private void Draw_Sky()
        {
            GraphicsDevice.BlendState = BlendState.AlphaBlend;
            GraphicsDevice.DepthStencilState = DepthStencilState.None;
            GraphicsDevice.RasterizerState = RasterizerState.CullCounterClockwise;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearClamp;


            

            foreach (ModelMesh mesh in MuzzleFlash.Meshes)
            {
                // Each later pass rewrites only World and Texture before mesh.Draw, so the other
                // effect settings carry over from earlier passes.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(8 * 8 * 10, 466, 1)) * Matrix.CreateRotationY(-1.57f)
                       * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(grnd);
                    effect.View = view;
                    effect.Projection = projection;
                    effect.TextureEnabled = true;
                    effect.Texture = CloudsMap5;
                }


                mesh.Draw();
                foreach (BasicEffect effect in mesh.Effects)
                {
                    // The DiffuseColor set here is not reset, so it also applies to the remaining
                    // cloud passes.
                    effect.DiffuseColor = new Vector3(0.64f, 0.64f, 0.64f);
                    effect.World = Matrix.CreateScale(new Vector3(8 * 8 * 10, 466, 1)) * Matrix.CreateRotationY(-1.57f)
                       * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(clouds11); 
                    effect.Texture = CloudsMap1;
                }
                mesh.Draw();

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(8 * 8 * 10, 466, 1)) * Matrix.CreateRotationY(-1.57f)
                       * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(clouds21); 
                    effect.Texture = CloudsMap1;
                }
                mesh.Draw();

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(8 * 8 * 10, 466, 1)) * Matrix.CreateRotationY(-1.57f)
                       * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(clouds1);
                    effect.Texture = CloudsMap1;
                }
                mesh.Draw();

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(8 * 8 * 10, 466, 1)) * Matrix.CreateRotationY(-1.57f)
                       * Matrix.CreateRotationZ(1.57f) * Matrix.CreateTranslation(clouds2);  
                    effect.Texture = CloudsMap1;
                }
                mesh.Draw();
            }
            GraphicsDevice.BlendState = BlendState.NonPremultiplied;
        }


        /// <summary>
        /// Draws four upright SkyMap panels, 480 wide and 60 high at height 45, placed 480 units
        /// from the player along -Z, -X, +Z and +X. Each is turned so the four form a ring around
        /// the player. A fixed ground model is drawn after them.
        /// </summary>
        private void DrawGround()
        {

            int cellSize = 60;

            float planeWidth = cellSize * 8;
            float planeHeight = cellSize;
            float planeY = 45;
            float distance = 480;
            Vector3 pos1 = new Vector3(world.Translation.X, planeY, world.Translation.Z - distance);
            // The -X panel sits 478 units from the player rather than 480.
            Vector3 pos2 = new Vector3(world.Translation.X - distance + 2, planeY, world.Translation.Z);
            Vector3 pos3 = new Vector3(world.Translation.X, planeY, world.Translation.Z + distance);
            Vector3 pos4 = new Vector3(world.Translation.X + distance, planeY, world.Translation.Z);
            //Draw Sky

            foreach (ModelMesh mesh in MuzzleFlash.Meshes)
            {
                // The panels use whatever blend and depth states the caller left; only the ground
                // below gets opaque and depth settings.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.LightingEnabled = true;
                    effect.SpecularPower = 15;
                    effect.AmbientLightColor = Color.White.ToVector3();

                    effect.SpecularColor = Color.White.ToVector3();
                    effect.World = Matrix.CreateScale(new Vector3(planeWidth, planeHeight , 1)) * Matrix.CreateTranslation(pos1);
                    effect.View = view;  
                    effect.Projection = projection;
                    effect.TextureEnabled = true;
                    effect.Texture = SkyMap; 
                }

               
                mesh.Draw();
                // As in Draw_Sky, only World changes between passes, so lighting and the SkyMap
                // texture carry over from the first pass.
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(planeWidth,planeHeight, 1)) * Matrix.CreateRotationY(-3.14f)
                       * Matrix.CreateTranslation(pos3); 
                }
                mesh.Draw();

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(planeWidth, planeHeight, 1)) * Matrix.CreateRotationY(1.57f)
                      * Matrix.CreateTranslation(pos2); 
                }
                mesh.Draw();

                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.World = Matrix.CreateScale(new Vector3(planeWidth, planeHeight, 1)) * Matrix.CreateRotationY(-1.57f)
                    * Matrix.CreateTranslation(pos4);
                }
                mesh.Draw();
            }

            GraphicsDevice.BlendState = BlendState.Opaque;
            GraphicsDevice.DepthStencilState = DepthStencilState.Default;
            GraphicsDevice.SamplerStates[0] = SamplerState.LinearWrap;

            foreach (ModelMesh mesh in groundModel.Meshes)
            {
                foreach (BasicEffect effect in mesh.Effects)
                {
                    effect.EnableDefaultLighting();
                    effect.LightingEnabled = true;
                    effect.SpecularPower = 15;
                    effect.AmbientLightColor = Color.White.ToVector3();

                    effect.SpecularColor = Color.White.ToVector3();
                    // The ground is scaled 50 by 50, laid flat by a -90° turn about X and placed
                    // at the fixed point (50, -1, 17), so unlike the panels it does not follow the
                    // player.
                    effect.World = Matrix.CreateScale(new Vector3(50, 50, 1)) * Matrix.CreateRotationX(-1.571f) 
                       * Matrix.CreateTranslation(50,-1,17);
                    effect.View = view;
                    effect.Projection = projection;
                }


                mesh.Draw();
            }

        }

        private void Clouds_Update()
        {
        }


        private void Draw_Clouds(ModelMesh mesh)
        {
        }

        /// <summary>
        /// Builds a cloud description: W from rand.Next(32, 64), X from rand.Next(1, 200) shifted
        /// down by 100 so it spreads on both sides of 0, Y fixed at -200, and Z from rand.Next(1,
        /// 6).
        /// </summary>
        private Vector4 Cloud_Generator()
        {
            Vector4 rvec = new Vector4();

            rvec.W = rand.Next(32, 64) ;
            rvec.X = rand.Next(1, 200) - 100;
            rvec.Y = -200;
            rvec.Z = rand.Next(1,6);
            return rvec;
            
        }

        /// <summary>
        /// Movement is applied first, then a reload starts by itself once Rounds drops below 1. The
        /// IsReloading and IsShoot checks keep it from restarting a running reload, which would
        /// reset TimeToReload to full. Health is checked last.
        /// </summary>
        private void HandleAvatarInput(GameTime gameTime)
        {
            
            UpdateMovement(gameTime);
            if (Rounds < 1 && !IsReloading && !IsShoot)
            {
                Reload_Revolver();
            }
            
            CheckForReduceHealth();
        }
        /// <summary>
        /// Adds a cube 2 units from the last one, along X for Num 1 and along Z for any other Num.
        /// While CubeInd is below 0, and always for Num 3, the step is dropped and the cube goes to
        /// the player's X and Z at height 2.
        /// </summary>
        private void AddLevelCube(int Num)
        {
            if (Num == 1)
                LastCube.X += 2;
            else
            {
                LastCube.Z += 2;
            }

            if (CubeInd < 0)
            {
                LastCube.X = world.Translation.X;
                LastCube.Y = 2;
                LastCube.Z = world.Translation.Z;
            }

            if (Num != 3)
                LevelCubes.Add(new LevelCube(LastCube));
            else { 
                LastCube.X = world.Translation.X;
                LastCube.Y = 2;
                LastCube.Z = world.Translation.Z;
                
                LevelCubes.Add(new LevelCube(LastCube));
            }
            
            // CubeInd must stay one less than the list's count so the read below fetches the cube
            // just added. Example: from CubeInd -1, the first cube lands at index 0 and CubeInd
            // becomes 0.
            CubeInd++;

            LastCube = LevelCubes[CubeInd].Coord;
        }

        /// <summary>
        /// Nudges the newest cube by one unit: 1 and 2 move it up and down on Y, 3 and 4 along +X
        /// and -X, and 5 and 6 along +Z and -Z. Other numbers leave it in place.
        /// </summary>
        private void MoveLevelCube(int Num)
        {
            switch (Num)
            {
                case (1):
                    {
                        LevelCubes[CubeInd].Coord.Y += 1;
                        break;
                    }
                case (2):
                    {
                        LevelCubes[CubeInd].Coord.Y -= 1;
                        break;
                    }
                case (3):
                    {
                        LevelCubes[CubeInd].Coord.X += 1;
                        break;
                    }
                case (4):
                    {
                        LevelCubes[CubeInd].Coord.X -= 1;
                        break;
                    }
                case (5):
                    {
                        LevelCubes[CubeInd].Coord.Z += 1;
                        break;
                    }
                case (6):
                    {
                        LevelCubes[CubeInd].Coord.Z -= 1;
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Keeping LastCube in step means the next AddLevelCube steps from the moved cube.
            LastCube = LevelCubes[CubeInd].Coord;
        }

        private void EraseLevelCube()
        {
            SaveLevelCubes();
        }
        private void SaveLevelCubes() { }

        /// <summary>
        /// Starts a reload by setting the counter to its full value; DrawRevolver treats
        /// DefaultTimeToReload minus TimeToReload as the time elapsed.
        /// </summary>
        private void Reload_Revolver()
        {
            IsReloading = true;
            TimeToReload = DefaultTimeToReload;
        }

    }

}
