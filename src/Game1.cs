/*
 * A picture quiz driven by a Kinect sensor: each round shows two face images and a prompt, and the
 * player answers by raising one hand above the head while the other stays below the hip, or moves
 * on by raising both hands above the head. The Kinect frame handler keeps the latest tracked
 * skeleton and a grey depth texture in fields. Update reads that skeleton to judge answers, while
 * Draw, through DrawSkeleton, copies its head and hand joints into the fields that Gesture checks.
 * All progress lives in the single gameState value, which steps forward by one on each accepted
 * gesture from StartMenu through the question and hold states to GamePlay30, a state Update no
 * longer handles. The tint colours and the colorResets counter are shared by Update and the two
 * answer methods and carry over from one state to the next.
 */
namespace emotionGame
{
    using System;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.Media;
    using Microsoft.Kinect;

    /// <summary>
    /// This is the main type for your game
    /// </summary>
    public class Game1 : Game
    {
        /// <summary>
        /// GamePlay and the even states GamePlay2 to GamePlay28 are question states where a pick is
        /// judged. The odd values that follow each one keep the same faces on screen until both
        /// hands go up. Draw pairs each even state with the next odd one, so an inserted value
        /// would shift every later round.
        /// </summary>
        enum GameState { StartMenu, GamePlay, GamePlay1, GamePlay2, GamePlay3, GamePlay4, GamePlay5, GamePlay6, GamePlay7, GamePlay8, GamePlay9, GamePlay10, GamePlay11, GamePlay12, GamePlay13,GamePlay14, GamePlay15, GamePlay16, GamePlay17, GamePlay18, GamePlay19, GamePlay20, GamePlay21, GamePlay22, GamePlay23, GamePlay24, GamePlay25, GamePlay26, GamePlay27, GamePlay28,GamePlay29, GamePlay30 };

        GraphicsDeviceManager graphics;
        SpriteBatch spriteBatch;
        /// <summary>
        /// The first sensor in the list. It is started in Initialize and stopped in UnloadContent;
        /// its AllFramesReady handler is the only writer of skeletonData, skeleton and depthVideo.
        /// </summary>
        KinectSensor kinect;
        Skeleton[] skeletonData;             // A blank skeleton object used to get skeleton data from a stream
        /// <summary>
        /// Once a tracked skeleton is stored, the frame handler never sets this back to null. A
        /// frame with nobody tracked therefore leaves the last known pose in place.
        /// </summary>
        Skeleton skeleton;                  // A Skeleton object identifying a skeleton within the skeleton array

        Texture2D depthVideo;               //Used to display the depth image
        Texture2D jointTexture;             //Used for drawing the skeleton joints
        /// <summary>
        /// These three joints are written only by DrawSkeleton and read only by Gesture, so the
        /// start and continue gestures see the joints from the last Draw. Until a skeleton has been
        /// drawn they hold default joints at position zero, and Gesture's strict comparisons 0 &gt;
        /// 0 fail.
        /// </summary>
        Joint rightHand;
        Joint leftHand;
        Joint head;
        /// <summary>
        /// The back buffer width and height, read once in Initialize. With the preferred size they
        /// are 1260 and 760, which the layout examples below use.
        /// </summary>
        int w;
        int h;

        /// <summary>
        /// One prompt image per round, indexed by round number 0 to 14. Draw shows text[k] together
        /// with emotion[2k] and emotion[2k+1].
        /// </summary>
        Texture2D[] text = new Texture2D[15];
        Texture2D[] emotion = new Texture2D[30];
        /// <summary>
        /// One banner per block of five rounds: game[0] for rounds 0 to 4, game[1] for rounds 5 to
        /// 9 and game[2] for rounds 10 to 14.
        /// </summary>
        Texture2D[] game = new Texture2D[3];
        Song[] song = new Song[15];
        int colorResets = 0;//  to kanw gia na mhn epanakalei meta thn prwth fora ton pinaka pou allazei xromo
        /// <summary>
        /// Tints passed to SpriteBatch.Draw for the two faces. White leaves a face unchanged,
        /// LightGreen marks the correct pick and LightPink a wrong one. Update resets them, and the
        /// answer methods set them.
        /// </summary>
        Color leftImgColor = Color.White;
        Color rightImgColor = Color.White;

        /// <summary>
        /// The field starts at its default value, StartMenu, because that is the enum's first
        /// member. The only change ever made to it is ++ in Gesture and the answer methods, so
        /// states are visited strictly in declaration order.
        /// </summary>
        GameState gameState;
        KeyboardState myKeyboard;       // το πληκτρολόγιο για έξοδο

        /// <summary>
        /// Top-left corners computed in Initialize. Each matching rectangle below starts at its
        /// position and adds a fixed size.
        /// </summary>
        Vector2 instrPos, titlePos, textPos, leftImgPos, rightImgPos, lastPos, gamePos;
        Rectangle instrRec, titleRec, textRec, leftImgRec, rightImgRec, lastRec, gameRec;
        Texture2D instr, title, last;//title screen textures

        Song bravo, odigies, pali, telos, titlos;
        public Game1()
        {
            graphics = new GraphicsDeviceManager(this);
            Content.RootDirectory = "Content";
            // The preferred size takes effect when the graphics device is created. Initialize
            // reads the resulting back buffer size, and Draw hands these same preferred values to
            // DrawSkeleton as its resolution.
            graphics.PreferredBackBufferWidth = 1260;
            graphics.PreferredBackBufferHeight = 760;
        }

        protected override void Initialize()
        {
            //------------Kinect---------
            kinect = KinectSensor.KinectSensors[0];
            // KinectSensors[0] just above needs at least one connected sensor. The handler opens
            // only the depth and skeleton frames of each AllFramesReady event.
            kinect.ColorStream.Enable(ColorImageFormat.RgbResolution640x480Fps30);
            kinect.DepthStream.Enable(DepthImageFormat.Resolution640x480Fps30);
            kinect.SkeletonStream.Enable();
            kinect.AllFramesReady += new EventHandler<AllFramesReadyEventArgs>(kinect_AllFramesReady);
            kinect.Start();
            // The tilt is set after Start, once the sensor is running.
            kinect.ElevationAngle = 5;
            // This first texture is sized to the depth stream, 640x480 for the format enabled
            // above, so the handler always has a texture to dispose when the first depth frame
            // arrives.
            depthVideo = new Texture2D(graphics.GraphicsDevice, kinect.DepthStream.FrameWidth, kinect.DepthStream.FrameHeight);
            //-----------Kinect------------




            this.Window.Title = "PC emotio recognition game";
            // Layout positions are based on the back buffer size that the graphics device has once
            // the preferred 1260x760 size is applied (the window's client bounds still lag behind
            // then). The two face rectangles are fixed 300x250 boxes at x = 170 and x = 790.
            w = GraphicsDevice.PresentationParameters.BackBufferWidth;
            h = GraphicsDevice.PresentationParameters.BackBufferHeight;

            // With w = 1260 and h = 760: the title box starts at x 390, centring its 480 width on
            // 630. The prompt starts at x 330, centring its 600 width. The faces span y 280 to
            // 530. The end picture starts at (230, 40), centring its 800x680 size. The game banner
            // sits at (30, 630).
            titlePos = new Vector2(w / 2 - 240, 20);    // title start screen
            instrPos = new Vector2(20, 100);            // iinstructions
            textPos = new Vector2(w / 2 - 300, 90);
            leftImgPos = new Vector2(170, h / 2 - 100);
            rightImgPos = new Vector2(790, h / 2 - 100);
            lastPos = new Vector2((w / 2) - 400, (h / 2) - 340);
            gamePos = new Vector2(30, 630);
            titleRec = new Rectangle((int)titlePos.X, (int)titlePos.Y, 480, 60);
            instrRec = new Rectangle((int)instrPos.X, (int)instrPos.Y, 1220, 600);
            textRec = new Rectangle((int)textPos.X, (int)textPos.Y, 600, 150);
            leftImgRec = new Rectangle((int)leftImgPos.X, (int)leftImgPos.Y, 300, 250);
            rightImgRec = new Rectangle((int)rightImgPos.X, (int)rightImgPos.Y, 300, 250);
            lastRec = new Rectangle((int)lastPos.X, (int)lastPos.Y, 800, 680);
            gameRec = new Rectangle((int)gamePos.X, (int)gamePos.Y, 250, 100);
            // In XNA, base.Initialize calls LoadContent, so the layout fields are already set when
            // content is loaded.
            base.Initialize();
        }

        protected override void LoadContent()
        {

            // Create a new SpriteBatch, which can be used to draw textures.
            spriteBatch = new SpriteBatch(GraphicsDevice);
            // Passed to DrawSkeleton as its image argument on every Draw.
            jointTexture = Content.Load<Texture2D>(@"joint");
            


            // The order of this array is the round order. Pair k shows emotion[2k] on the left and
            // emotion[2k+1] on the right. Which side is correct is fixed by whether that round's
            // state calls RightAnswerGesture or LeftAnswerGesture, so swapping entries changes the
            // answer key.
            emotion[0] = Content.Load<Texture2D>(@"cafe/happy");emotion[1] = Content.Load<Texture2D>(@"cafe/sad");
            emotion[2] = Content.Load<Texture2D>(@"cafe/fear"); emotion[3] = Content.Load<Texture2D>(@"cafe/angry"); 
            emotion[4] = Content.Load<Texture2D>(@"cafe/happy");   emotion[5] = Content.Load<Texture2D>(@"cafe/surprised2");
            emotion[6] = Content.Load<Texture2D>(@"cafe/sad"); emotion[7] = Content.Load<Texture2D>(@"cafe/fear");
            emotion[8] = Content.Load<Texture2D>(@"cafe/surprised2"); emotion[9] = Content.Load<Texture2D>(@"cafe/happy");
            emotion[10] = Content.Load<Texture2D>(@"cafe/happy2"); emotion[11] = Content.Load<Texture2D>(@"cafe/fear2");
            emotion[12] = Content.Load<Texture2D>(@"cafe/surprised");  emotion[13] = Content.Load<Texture2D>(@"cafe/angry1");
            emotion[14] = Content.Load<Texture2D>(@"cafe/sad1"); emotion[15] = Content.Load<Texture2D>(@"cafe/happy2");
            emotion[16] = Content.Load<Texture2D>(@"cafe/angry1"); emotion[17] = Content.Load<Texture2D>(@"cafe/fear2");
            emotion[18] = Content.Load<Texture2D>(@"cafe/sad1"); emotion[19] = Content.Load<Texture2D>(@"cafe/surprised");
            emotion[20] = Content.Load<Texture2D>(@"cafe/surprised1"); emotion[21] = Content.Load<Texture2D>(@"cafe/fear1");
            emotion[22] = Content.Load<Texture2D>(@"cafe/sad2"); emotion[23] = Content.Load<Texture2D>(@"cafe/surprised1");
            emotion[24] = Content.Load<Texture2D>(@"cafe/angry2"); emotion[25] = Content.Load<Texture2D>(@"cafe/happy1");
            emotion[26] = Content.Load<Texture2D>(@"cafe/fear1"); emotion[27] = Content.Load<Texture2D>(@"cafe/surprised1");
            emotion[28] = Content.Load<Texture2D>(@"cafe/happy1"); emotion[29] = Content.Load<Texture2D>(@"cafe/angry2");


            // text[0] to text[4] come from the texts folder, text[5] to text[9] from images and
            // text[10] to text[14] from stories. Round k shows text[k], so these groups match the
            // three game banners.
            text[0] = Content.Load<Texture2D>(@"texts/lupi"); text[1] = Content.Load<Texture2D>(@"texts/thimos");
            text[2] = Content.Load<Texture2D>(@"texts/xara"); text[3] = Content.Load<Texture2D>(@"texts/fovos");
            text[4] = Content.Load<Texture2D>(@"texts/ekpliksi");
            text[5] = Content.Load<Texture2D>(@"images/xara1"); text[6] = Content.Load<Texture2D>(@"images/thimos1");
            text[7] = Content.Load<Texture2D>(@"images/lupi1"); text[8] = Content.Load<Texture2D>(@"images/fovos1");
            text[9] = Content.Load<Texture2D>(@"images/ekpliksi1");
            text[10] = Content.Load<Texture2D>(@"stories/fovos2"); text[11] = Content.Load<Texture2D>(@"stories/lupi2");
            text[12] = Content.Load<Texture2D>(@"stories/thimos2"); text[13] = Content.Load<Texture2D>(@"stories/ekpliksi2");
            text[14] = Content.Load<Texture2D>(@"stories/xara2");
            // Banners for the three blocks of five rounds, chosen in Draw.
            game[0] = Content.Load<Texture2D>(@"texts/game1"); game[1] = Content.Load<Texture2D>(@"texts/game2");
            game[2] = Content.Load<Texture2D>(@"texts/game3");
            
            // The song array and bravo are loaded here, the other sounds below; no code in the
            // game plays any of them.
            song[0] = Content.Load<Song>(@"sounds/xara"); song[1] = Content.Load<Song>(@"sounds/xara1");
            song[2] = Content.Load<Song>(@"sounds/xara2"); song[3] = Content.Load<Song>(@"sounds/lupi");
            song[4] = Content.Load<Song>(@"sounds/lupi1"); song[5] = Content.Load<Song>(@"sounds/lupi2");
            song[6] = Content.Load<Song>(@"sounds/thimos"); song[7] = Content.Load<Song>(@"sounds/thimos1");
            song[8] = Content.Load<Song>(@"sounds/thimos2"); song[9] = Content.Load<Song>(@"sounds/fovos");
            song[10] = Content.Load<Song>(@"sounds/fovos1"); song[11] = Content.Load<Song>(@"sounds/fovos2");
            song[12] = Content.Load<Song>(@"sounds/ekpliksi"); song[13] = Content.Load<Song>(@"sounds/ekpliksi1");
            song[14] = Content.Load<Song>(@"sounds/ekpliksi2");
            bravo = Content.Load<Song>(@"sounds/bravo");


            //the title screen picture is loaded here
            instr = Content.Load<Texture2D>(@"texts/odigies");
            title = Content.Load<Texture2D>(@"texts/title");
            last = Content.Load<Texture2D>(@"texts/last");
            odigies = Content.Load<Song>(@"sounds/odigies");
            pali = Content.Load<Song>(@"sounds/pali");
            telos = Content.Load<Song>(@"sounds/telos");
            titlos = Content.Load<Song>(@"sounds/title");
            
        }

        /// <summary>
        /// UnloadContent will be called once per game and is the place to unload
        /// all content.
        /// </summary>
        protected override void UnloadContent()
        {
            // The handler is detached before the sensor stops, so later sensor events no longer
            // reach kinect_AllFramesReady.
            kinect.AllFramesReady -= kinect_AllFramesReady;
            kinect.Stop();
        }

        protected override void Update(GameTime gameTime)
        {
            
            // The Back button or Escape exits from any state. On GamePlay30, which has no branch
            // below, this is the only way out.
            GamePadState gamepadState = GamePad.GetState(PlayerIndex.One);                              // gamepad
            if (gamepadState.Buttons.Back == ButtonState.Pressed) Exit();

            myKeyboard = Keyboard.GetState();                           // Αν πατηθεί Esc βγαίνει από το πρόγραμμα             
            if (myKeyboard.IsKeyDown(Keys.Escape)) Exit();
            // The states are tested by separate ifs in ascending order, not by else-if. A state
            // advanced in one block is therefore handled again by the next block in the same
            // Update. A pick needs the other hand below the hip, while Gesture needs both hands
            // above the head. As long as the head is above the hip, one pose cannot pass both
            // steps in a single call.
            if( gameState== GameState.StartMenu)
            {
                // Both hands above the head moves from the start menu to the first question.
                Gesture();

            }
            if (gameState == GameState.GamePlay)
            {

                // Gesture only advances out of StartMenu when skeleton is non-null, and the
                // handler never nulls it, so skeleton.Joints is reached with a skeleton here and
                // in every later question block. The first question needs no colour reset because
                // both tints still hold their initial White. Answer key: the right face is correct
                // in GamePlay, 2, 6, 12, 16, 18, 20 and 26, and the left face in 4, 8, 10, 14, 22,
                // 24 and 28.
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay1)
            {
                // Hold state after a correct pick: the faces stay tinted until both hands go above
                // the head, which moves on to the next question.
                Gesture();

            }
            if (gameState == GameState.GamePlay2)
            {
                // The counter colorResets makes sure the colour reset runs only on the first
                // Update of each question state. Without it, a pink tint from a wrong pick would
                // be wiped every frame. Each block checks the value left by the block before it,
                // from 0 in GamePlay2 up to 13 in GamePlay28. Skipping or reordering a question
                // state stops every later reset.
                if (colorResets == 0)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;

                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay3)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay4)
            {
                if (colorResets == 1)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay5)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay6)
            {
                if (colorResets == 2)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);
            }
            if (gameState == GameState.GamePlay7)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay8)
            {
                if (colorResets == 3)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay9)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay10)
            {
                if (colorResets == 4)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);
            }
            if (gameState == GameState.GamePlay11)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay12)
            {
                if (colorResets == 5)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay13)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay14)
            {
                if (colorResets == 6)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay15)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay16)
            {
                if (colorResets == 7)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay17)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay18)
            {
                if (colorResets == 8)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay19)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay20)
            {
                if (colorResets == 9)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);
            }
            if (gameState == GameState.GamePlay21)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay22)
            {
                if (colorResets == 10)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay23)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay24)
            {
                if (colorResets == 11)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay25)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay26)
            {
                if (colorResets == 12)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                RightAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            if (gameState == GameState.GamePlay27)
            {
                Gesture();
            }
            if (gameState == GameState.GamePlay28)
            {
                if (colorResets == 13)
                {
                    leftImgColor = Color.White;
                    rightImgColor = Color.White;
                    colorResets++;
                }
                LeftAnswerGesture(skeleton.Joints[JointType.Head], skeleton.Joints[JointType.HandLeft], skeleton.Joints[JointType.HandRight], skeleton.Joints[JointType.HipCenter]);

            }
            // The last hold state. Both hands up moves to GamePlay30, the end screen, where no
            // further gesture is checked.
            if (gameState == GameState.GamePlay29)
            {
                Gesture();
            }

            base.Update(gameTime);
        }

        protected override void Draw(GameTime gameTime)
        {
            // The screen is cleared to white on every frame before the current state's sprites are
            // drawn.
            GraphicsDevice.Clear(Color.White);

            // Each round k covers the states GamePlay(2k) and GamePlay(2k+1), with GamePlay
            // counting as 0. It draws emotion[2k] on the left, emotion[2k+1] on the right, text[k]
            // as the prompt and game[k / 5] as the banner. For example, GamePlay14 and GamePlay15
            // are round 7: emotion[14], emotion[15], text[7] and game[1].
            switch (gameState)
            {
                case GameState.StartMenu:
                    spriteBatch.Begin();
                    spriteBatch.Draw(instr, instrRec, Color.White);
                    spriteBatch.Draw(title, titleRec, Color.White);
                    spriteBatch.End();
                    break;
                // Round 0. The face tints are applied here, so a green or pink pick stays visible
                // through the hold state that shares this case.
                case GameState.GamePlay:
                case GameState.GamePlay1:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[0], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[1], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[0], textRec, Color.White);
                    spriteBatch.Draw(game[0], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay2:
                case GameState.GamePlay3:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[2], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[3], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[1], textRec, Color.White);
                    spriteBatch.Draw(game[0], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay4:
                case GameState.GamePlay5:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[4], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[5], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[2], textRec, Color.White);
                    spriteBatch.Draw(game[0], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay6:
                case GameState.GamePlay7:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[6], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[7], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[3], textRec, Color.White);
                    spriteBatch.Draw(game[0], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay8:
                case GameState.GamePlay9:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[8], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[9], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[4], textRec, Color.White);
                    spriteBatch.Draw(game[0], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay10:
                case GameState.GamePlay11:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[10], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[11], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[5], textRec, Color.White);
                    spriteBatch.Draw(game[1], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay12:
                case GameState.GamePlay13:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[12], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[13], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[6], textRec, Color.White);
                    spriteBatch.Draw(game[1], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay14:
                case GameState.GamePlay15:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[14], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[15], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[7], textRec, Color.White);
                    spriteBatch.Draw(game[1], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay16:
                case GameState.GamePlay17:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[16], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[17], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[8], textRec, Color.White);
                    spriteBatch.Draw(game[1], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay18:
                case GameState.GamePlay19:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[18], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[19], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[9], textRec, Color.White);
                    spriteBatch.Draw(game[1], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay20:
                case GameState.GamePlay21:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[20], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[21], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[10], textRec, Color.White);
                    spriteBatch.Draw(game[2], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay22:
                case GameState.GamePlay23:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[22], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[23], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[11], textRec, Color.White);
                    spriteBatch.Draw(game[2], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay24:
                case GameState.GamePlay25:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[24], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[25], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[12], textRec, Color.White);
                    spriteBatch.Draw(game[2], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay26:
                case GameState.GamePlay27:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[26], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[27], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[13], textRec, Color.White);
                    spriteBatch.Draw(game[2], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                case GameState.GamePlay28:
                case GameState.GamePlay29:
                    spriteBatch.Begin();
                    spriteBatch.Draw(emotion[28], leftImgRec, leftImgColor);
                    spriteBatch.Draw(emotion[29], rightImgRec, rightImgColor);
                    spriteBatch.Draw(text[14], textRec, Color.White);
                    spriteBatch.Draw(game[2], gameRec, Color.White);
                    spriteBatch.End();
                    break;
                // The end screen shows only the final picture, with no faces, prompt or banner.
                case GameState.GamePlay30:
                    spriteBatch.Begin();
                    spriteBatch.Draw(last, lastRec, Color.White);
                    spriteBatch.End();
                    break;

            }
            // This runs every frame after the state's sprites, whatever the state. It refreshes
            // the head and hand fields that Gesture reads on the next Update.
            DrawSkeleton(spriteBatch, new Vector2(graphics.PreferredBackBufferWidth, graphics.PreferredBackBufferHeight), jointTexture);
            base.Draw(gameTime);
        }
        /////////////////////////////////////////////



        //  To RGB gia kamera  vgazei neo depth image
        private byte[] ConvertDepthFrame(short[] depthFrame, DepthImageStream depthStream)
        {
            // Byte offsets within each 4-byte output pixel, in the order red, green, blue, alpha.
            int RedIndex = 0;
            int GreenIndex = 1;
            int BlueIndex = 2;
            int AlphaIndex = 3;

            // Four bytes per depth pixel. For 640x480 that is 1,228,800 bytes.
            byte[] depthFrame32 = new byte[depthStream.FrameWidth * depthStream.FrameHeight * 4];

            // The loop stops at whichever buffer ends first, so a short input leaves the remaining
            // output bytes at zero.
            for (int i16 = 0, i32 = 0; i16 < depthFrame.Length && i32 < depthFrame32.Length; i16++, i32 += 4)
            {
                // Each raw value packs a player index into the low PlayerIndexBitmaskWidth bits.
                // The shift leaves only the depth.
                int player = depthFrame[i16] & DepthImageFrame.PlayerIndexBitmask;
                int realDepth = depthFrame[i16] >> DepthImageFrame.PlayerIndexBitmaskWidth;

                // The depth is divided by 16 and inverted, so nearer points come out brighter. For
                // realDepth 2000: 2000 >> 4 = 125, and ~125 cast to byte is 130. For 800: 50 gives
                // 205. The cast keeps only the low 8 bits, so the shade repeats every 4096 depth
                // units.
                var intensity = (byte)~(realDepth >> 4);
                depthFrame32[i32 + RedIndex] = intensity;
                depthFrame32[i32 + GreenIndex] = intensity;
                depthFrame32[i32 + BlueIndex] = intensity;
                // Full alpha keeps every grey pixel opaque.
                depthFrame32[i32 + AlphaIndex] = 255;
            }
            return depthFrame32;
        }


        void kinect_AllFramesReady(object sender, AllFramesReadyEventArgs imageFrames)
        {
            // The using blocks dispose each frame after its data is copied out.
            // OpenDepthImageFrame and OpenSkeletonFrame return null when that frame is no longer
            // available.
            using (var depthFrame = imageFrames.OpenDepthImageFrame())      //DEPTH frame
            {
                if (depthFrame != null)
                {
                    var pixelData = new short[depthFrame.PixelDataLength];
                    depthFrame.CopyPixelDataTo(pixelData);
                    // A new texture is created on every depth frame and the previous one is disposed.
                    // This event handler sets the data from the Kinect's event thread.
                    depthVideo.Dispose();
                    depthVideo = new Texture2D(graphics.GraphicsDevice, depthFrame.Width, depthFrame.Height);

                    // The grey bytes from ConvertDepthFrame have the texture's width times height
                    // times four entries, matching its pixel count.
                    depthVideo.SetData(ConvertDepthFrame(pixelData, kinect.DepthStream));
                }
            }

            using (SkeletonFrame skeletonFrame = imageFrames.OpenSkeletonFrame())       //SKELETON frame
            {
                if (skeletonFrame != null)
                {
                    // The array is allocated on the first skeleton frame and again only when the
                    // frame's skeleton count changes. Otherwise it is reused and overwritten in
                    // place.
                    if (skeletonData == null || skeletonData.Length != skeletonFrame.SkeletonArrayLength)  //an den uparxoun dedomena
                    {
                        skeletonData = new Skeleton[skeletonFrame.SkeletonArrayLength];                     // ftiaxnei ton pinaka me tous skeletons
                    }
                    skeletonFrame.CopySkeletonDataTo(skeletonData);
                }
            }


            //psaxnw skeleton pou na exei timhn state me TRACKED
            if (skeletonData != null)
            {
                // Every slot is scanned, so when more than one skeleton is tracked, the last one
                // in array order wins. When none is tracked, skeleton keeps its previous value.
                foreach (Skeleton skel in skeletonData)
                {
                    if (skel.TrackingState == SkeletonTrackingState.Tracked)
                    {
                        skeleton = skel;
                    }
                }
            }



        }
        void DrawSkeleton(SpriteBatch spriteBatch, Vector2 resolution, Texture2D img)
        {
            // Nothing is updated until a tracked skeleton has been stored, so the joint fields
            // keep their defaults before then.
            if (skeleton != null)
            {
                // Each pass assigns the same head and hand joints of the current skeleton, so the
                // fields end up the same whichever joint the loop is on.
                foreach (Joint joint in skeleton.Joints)
                {
                    //Example : Get the right hand joint
                    rightHand = skeleton.Joints[JointType.HandRight];
                    leftHand = skeleton.Joints[JointType.HandLeft];
                    head = skeleton.Joints[JointType.Head];
                    // Maps skeleton coordinates to pixels, flipping Y because skeleton Y grows
                    // upward while screen Y grows downward. With the 1260x760 resolution, X = 0.2
                    // gives (0.1 + 0.5) * 1260 = 756, and Y = 0.2 gives (-0.1 + 0.5) * 760 = 304.
                    Vector2 r = new Vector2((0.5f * rightHand.Position.X + 0.5f) * (resolution.X), (-0.5f * rightHand.Position.Y + 0.5f) * (resolution.Y));
                    Vector2 l = new Vector2((0.5f * leftHand.Position.X + 0.5f) * (resolution.X), (-0.5f * leftHand.Position.Y + 0.5f) * (resolution.Y));
                }

            }
        }

        /// <summary>
        /// Used by the start menu and every hold state. It advances gameState by one for each
        /// Update call in which the pose is seen, reading the joint fields DrawSkeleton last stored
        /// rather than the live skeleton.
        /// </summary>
        void Gesture()
        {
            if (skeleton != null)
            {
                // Skeleton Y grows upward, so a larger Y is higher. With the head at Y 0.5, hands
                // at 0.6 and 0.7 pass, but one hand at 0.5 fails because the test is strict.
                if ((leftHand.Position.Y > head.Position.Y) && (rightHand.Position.Y > head.Position.Y))
                {

                    gameState++;
                }
            }
        }

        /// <summary>
        /// Judges a question whose correct answer is the right face. Update passes joints taken
        /// straight from the current skeleton, so this sees the newest pose, unlike Gesture.
        /// </summary>
        void RightAnswerGesture(Joint head, Joint handLeft, Joint handRight, Joint hipCenter)
        {
            if (skeleton != null)
            {
                // A right-hand pick needs the right hand above the head and the left hand below
                // the hip. For example, with the head at 0.5 and the hip at -0.1, a right hand at
                // 0.7 and a left hand at -0.3 count as a pick. Both hands up, or both down,
                // matches neither branch, and nothing changes.
                if ((handRight.Position.Y > head.Position.Y) && (handLeft.Position.Y < hipCenter.Position.Y))
                {
                    rightImgColor = Color.LightGreen;
                    // The right face is the answer in rounds handled by RightAnswerGesture. A
                    // right-hand pick tints it green and moves to the odd state, which keeps the
                    // green face on screen.
                    gameState++;
                }
                else if ((handLeft.Position.Y > head.Position.Y) && (handRight.Position.Y < hipCenter.Position.Y))
                {
                    // A wrong pick only tints the left face pink. The state does not change, so
                    // the player can still choose the right face in the same round.
                    leftImgColor = Color.LightPink;
                }
            }
        }
        /// <summary>
        /// Judges a question whose correct answer is the left face. The pose tests are the same as
        /// in RightAnswerGesture, with the outcomes swapped.
        /// </summary>
        void LeftAnswerGesture(Joint head, Joint handLeft, Joint handRight, Joint hipCenter)
        {
            if (skeleton != null)
            {
                // Right hand above the head with the left hand below the hip marks a right-face
                // pick, which is wrong in these rounds.
                if ((handRight.Position.Y > head.Position.Y) && (handLeft.Position.Y < hipCenter.Position.Y))
                {
                    // LeftAnswerGesture mirrors RightAnswerGesture. Here the right face is the
                    // wrong answer, so it is tinted but the round does not end.
                    rightImgColor = Color.LightPink;
                }
                else if ((handLeft.Position.Y > head.Position.Y) && (handRight.Position.Y < hipCenter.Position.Y))
                {
                    // The left face is the answer in rounds handled by LeftAnswerGesture.
                    leftImgColor = Color.LightGreen;
                    // This moves to the odd hold state, where the green tint stays until the next
                    // question state resets both colours.
                    gameState++;
                }
            }
        }
    }
}
