using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace OCD
{
    /// <summary>
    /// A uniform grid of tiles with collections of gems and enemies.
    /// The level owns the player and controls the game's win and lose
    /// conditions.
    /// </summary>
    class Level : IDisposable
    {
        // Physical structure of the level.
        private Tile[,] tiles;
        private Tile[,] bgtiles;
        private Layer[] layers; //layers for background view
        private Texture2D hud; 
        private Texture2D hudInf;
        private SpriteFont hudFont; //sprite font for the 'HUD'

        /// <summary>
        /// Passed in by the caller and only drawn on the difficulty 2 HUD.
        /// </summary>
        private int lives = 0; //number of player lives (for hardcore diff)
        private TimeSpan stageTime; //stage-time-elapsed variable

        const int EntityLayer = 2; //entity layer of the game
             
        // Entities in the level.

        private Player player;
        public Player Player { get { return player; } }
        private DemoPlayer demoPlayer;
        public DemoPlayer DemoPlayer { get { return demoPlayer; } }

        public Vector2 demoStartPosition;

        private Vector2 start;
        /// <summary>
        /// InvalidPosition is static, so it is already set when this instance field copies it, even
        /// though it is declared below.
        /// </summary>
        private Point exit = InvalidPosition;
        private static readonly Point InvalidPosition = new Point(-1, -1);

        //current Demo play boolean
        public bool isDemo;

        //camera positioning variables
        public float cameraPositionXAxis;
        /// <summary>
        /// These are the top-left corner of the view in world pixels. ScrollCamera keeps them
        /// between 0 and the level size minus the view size.
        /// </summary>
        public float cameraPositionYAxis;
        
        //content manager for all content: this is used for all aspects, even level start selection
        private ContentManager content;
        public ContentManager Content { get { return content; } }
        private bool reachedExit;
        public bool ReachedExit { get { return reachedExit; } }

        //death and move timers
        public TimeSpan deathTimer;
        public TimeSpan DeathTimer { get { return deathTimer; } }
        public TimeSpan activeBounce;
        public TimeSpan ActiveBounce { get { return activeBounce; } }

        //timer vars for level completed
        public TimeSpan completedTimer;
        public TimeSpan CompletedTimer { get { return completedTimer; } }

        public TimeSpan demoCompletedTimer;
        public TimeSpan DemoCompletedTimer { get { return demoCompletedTimer; } }

        //static level-index integer
        public static int levelIndex;

        // Level game state.
        private Random random = new Random(354668);

        //Useless Objects
        public List<Gem> gems = new List<Gem>();
        public List<FallSpike> fallspikes = new List<FallSpike>();
        public List<FallSpikeMed> fallSpikeMeds = new List<FallSpikeMed>();
        public List<FallSpikeLong> fallSpikeLongs = new List<FallSpikeLong>();
        public List<RetractSpike> retractSpikes = new List<RetractSpike>();
        public List<RetractSpikeReverse> retractSpikesReverse = new List<RetractSpikeReverse>();
        public List<RetractSpikeDown> retractSpikesDown = new List<RetractSpikeDown>();
        public List<RetractSpikeReverseDown> retractSpikesReverseDown = new List<RetractSpikeReverseDown>();
        public List<Laser> lasers = new List<Laser>();
        public List<LaserReverse> lasersReverse = new List<LaserReverse>();
        public List<LaserVertical> lasersVertical = new List<LaserVertical>();
        public List<LaserVerticalReverse> lasersVerticalReverse = new List<LaserVerticalReverse>();

        //spinning buzzsaws etc.
        public List<Buzzsaw> buzzsaws = new List<Buzzsaw>();
        public List<RotatingBuzzsaw> rotatingBuzzsaws = new List<RotatingBuzzsaw>();
        public List<RotatingBuzzsawLarge> rotatingBuzzsawsLarge = new List<RotatingBuzzsawLarge>();
        public List<RotatingBuzzsawLargeReverse> rotatingBuzzsawsLargeReverse = new List<RotatingBuzzsawLargeReverse>();
        public List<RotatingBuzzsawReverse> rotatingBuzzsawsReverse = new List<RotatingBuzzsawReverse>();
        public List<VerticalBuzzsaw> verticalBuzzsaws = new List<VerticalBuzzsaw>();
        public List<VerticalBuzzsawDown> verticalBuzzsawsDown = new List<VerticalBuzzsawDown>();
        public List<HorizontalBuzzsaw> horizontalBuzzsaws = new List<HorizontalBuzzsaw>();
        public List<AdvancingBuzzsaw> advancingBuzzsaws = new List<AdvancingBuzzsaw>();
        public List<AdvancingBuzzsawUp> advancingBuzzsawsUp = new List<AdvancingBuzzsawUp>();
        public List<AdvancingBuzzsawRight> advancingBuzzsawsRight = new List<AdvancingBuzzsawRight>();

        //Liquefiers
        private List<Enemy> enemies = new List<Enemy>();
        private List<EnemyReverse> enemiesReverse = new List<EnemyReverse>();

        //Bouncing Block Separation
        public List<BounceBlock> bouncingBlocks = new List<BounceBlock>();
        /// <summary>
        /// High blocks use the same BounceBlock type. The list a block sits in decides its launch
        /// speed.
        /// </summary>
        public List<BounceBlock> bouncingHighBlocks = new List<BounceBlock>();

        //Spikes Class Separation
        private List<Spike> spikes = new List<Spike>();
        private List<SpikeRoof> spikesRoof = new List<SpikeRoof>();

        //moving tile objects
        public List<MovableTile> movableTiles = new List<MovableTile>();
        public List<MovableRightTile> movableRightTiles = new List<MovableRightTile>();
        public List<MovableVertical> movableVerticalTiles = new List<MovableVertical>();

        //travelators
        public List<TravelatorLeft> travelatorLeftTiles = new List<TravelatorLeft>();
        /// <summary>
        /// End pieces share the TravelatorLeft type and only sit in their own list; they move the
        /// player the same way.
        /// </summary>
        public List<TravelatorLeft> travelatorLeftEndLeftTiles = new List<TravelatorLeft>();
        public List<TravelatorRight> travelatorRightTiles = new List<TravelatorRight>();
        public List<TravelatorRight> travelatorRightEndRightTiles = new List<TravelatorRight>();

        //reaction block classification
        public List<ReactionBlock> reactionBlocks = new List<ReactionBlock>();
        /// <summary>
        /// Sawpass blocks halt moving tiles and advancing saws. 'r' blocks in reactionBlocks only
        /// turn them around.
        /// </summary>
        public List<ReactionBlock> advanceSawReactionBlocks = new List<ReactionBlock>();
        public List<ReactionBlock> demoRunBlocks = new List<ReactionBlock>();
        public List<ReactionBlock> demoStopRunBlocks = new List<ReactionBlock>();

        //dissapearing tiles
        public List<DissapearTile> dissapearTiles = new List<DissapearTile>();
        public List<DissapearReverseTile> dissapearReverseTiles = new List<DissapearReverseTile>();

        //falling tiles
        public List<FallingTile> fallingTiles = new List<FallingTile>();
        public List<FallingTileLarge> fallingTilesLarge = new List<FallingTileLarge>();

        //cannons
        public List<CannonLeft> cannonLefts = new List<CannonLeft>();
        public List<CannonRight> cannonRights = new List<CannonRight>();
        public List<CannonUp> cannonUps = new List<CannonUp>();
        public List<CannonDown> cannonDowns = new List<CannonDown>();
        private List<CCTV> cctvs = new List<CCTV>();
        public List<RotatingCannon> rotatingCannons = new List<RotatingCannon>();

        /// <summary>
        /// Constructs a new level.
        /// </summary>
        /// <param name="serviceProvider">
        /// The service provider that will be used to construct a ContentManager.
        /// </param>
        /// <param name="fileStream">
        /// A stream containing the tile data.
        /// </param>
        public Level(IServiceProvider serviceProvider, Stream fileStream, Stream backgroundStream, int levelIndex, int lives)
        {
            // Create a new content manager to load content used just by this level.
            content = new ContentManager(serviceProvider, "Content");

            //we use a static variable as we need this otherwise we cannot have a backgroud that changes
            Level.levelIndex = levelIndex;

            // 1.5 s must match the upper bound of the vibration window in Update.
            deathTimer = TimeSpan.FromSeconds(1.5); //time for death timeout length
            // 0.2 s must match the refill value in both bounce updates.
            activeBounce = TimeSpan.FromSeconds(0.2); //timeout for bounce attribute abuse
            // Update counts this down once every gem is collected in normal play.
            completedTimer = TimeSpan.FromSeconds(2.2); //time until normal level end mode
            // Update counts this down once the demo has collected every gem.
            demoCompletedTimer = TimeSpan.FromSeconds(5); //time until loop movement starts for demo mode

            //All the level-loading component calling.
            LoadTiles(fileStream); //collidable tiles.
            // This must run after LoadTiles, because LoadBackground loops over Width and Height,
            // which read the foreground grid. The background file therefore needs at least as many
            // rows and columns as the foreground. It also goes through the same LoadTile switch,
            // so any gem, hazard, enemy or start character in it creates a live object too. A '1'
            // there replaces the player built from the foreground.
            LoadBackground(backgroundStream); //background tiles.

            // Only the difficulty 2 HUD shows this count; this class never changes it.
            this.lives = lives;

            //layers
            layers = new Layer[3];
            layers[0] = new Layer(Content, "Backgrounds/Layer0", 0.0f);
            layers[1] = new Layer(Content, "Backgrounds/Layer1", 0.3f);
            layers[2] = new Layer(Content, "Backgrounds/Layer2", 0.6f);

            //Hud related
            hud = Content.Load<Texture2D>("Backgrounds/HUD");
            // HUDINF is the panel for difficulty 1, and HUD the panel for difficulty 2.
            hudInf = Content.Load<Texture2D>("Backgrounds/HUDINF");
            hudFont = content.Load<SpriteFont>("Fonts/Hud");
             
            AudioManager.LoadSounds(); //load sounds

            //demo distinc
            if (Player == null)
            {
                // The grid decides the mode. A level with no '1' start tile has no Player and runs
                // as a demo driven by the 'b' tile. If a grid holds both, the level plays
                // normally, and this class never updates or draws the DemoPlayer built from 'b'.
                isDemo = true;
            }
            else
            {
                isDemo = false;
            }
        }

        /// <summary>
        /// Loads tile data and sets up the player's start position
        /// </summary>
        /// <param name="fileStream"></param>
        private void LoadTiles(Stream fileStream)
        {
            // Load the level and ensure all of the lines are the same length.
            int width;
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(fileStream))
            {
                string line = reader.ReadLine();
                // The file must hold at least one line. On an empty stream, ReadLine returns null
                // and line.Length throws before a grid is built.
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    // lines.Count already includes this line, so the message numbers lines from 1.
                    // A blank last line counts as a line of length 0 and is rejected like any
                    // other.
                    if (line.Length != width)
                        throw new Exception(string.Format("The length of line {0} is different from all preceeding lines.", lines.Count));
                    line = reader.ReadLine();
                }
            }

            // Allocate the tile grid.
            tiles = new Tile[width, lines.Count];

            // Loop over every tile position,
            for (int y = 0; y < Height; ++y)
            {
                // Cells are read top to bottom and left to right. When '1' or 'b' appears more
                // than once, the last one in that order sets the start position and replaces the
                // object built earlier.
                for (int x = 0; x < Width; ++x)
                {
                    // to load each tile.
                    char tileType = lines[y][x];
                    // The grid is indexed [column, row], while the text is [row][column]. Width
                    // and Height read dimensions 0 and 1 of this array.
                    tiles[x, y] = LoadTile(tileType, x, y);
                }
            }
        }

        /// <summary>
        /// Loads background tile data
        /// </summary>
        /// <param name="backgroundStream"></param>
        private void LoadBackground(Stream backgroundStream)
        {
            // Load the level and ensure all of the lines are the same length.
            int width;
            List<string> lines = new List<string>();
            using (StreamReader reader = new StreamReader(backgroundStream))
            {
                string line = reader.ReadLine();
                width = line.Length;
                while (line != null)
                {
                    lines.Add(line);
                    if (line.Length != width)
                        throw new Exception(string.Format("The length of line {0} is different from all preceeding lines.", lines.Count));
                    line = reader.ReadLine();
                }
            }

            // Allocate the Background tile grid.
            bgtiles = new Tile[width, lines.Count];

            // Loop over every tile position,
            for (int y = 0; y < Height; ++y)
            {
                // Width and Height are the foreground grid's sizes. A background file with fewer
                // rows or shorter lines fails on lines[y][x], and extra background columns or rows
                // are never filled or drawn.
                for (int x = 0; x < Width; ++x)
                {
                    // to load each tile.
                    char tileType = lines[y][x];
                    bgtiles[x, y] = LoadTile(tileType, x, y);
                }
            }
        }

        /// <summary>
        /// Load Tile method called for loading tiles.
        /// </summary>
        /// <param name="tileType">position</param>
        /// <param name="x">x parameter</param>
        /// <param name="y">y parameter</param>
        /// <returns>loaded tile and status</returns>
        private Tile LoadTile(char tileType, int x, int y)
        {
            switch (tileType)
            {
                //places of call

                // Blank space
                case '.':
                    // Every entity character below returns a textureless cell like this one. The
                    // grid carries only collision, and the object added to its list updates and
                    // draws itself.
                    return new Tile(null, TileCollision.Passable);

                // Demo Player
                case 'b':
                    return LoadDemoPlayerTile(x, y);

                // Gem
                case 'G':
                    return LoadGemTile(x, y, "Gem");

                //Blank Parameter Item
                case '^':
                    // '^' builds a Gem with another sprite, so it counts toward the gems that must
                    // all be collected.
                    return LoadGemTile(x, y, "GemBlank");

                //fall spike
                case 'F':
                    return LoadFallSpikeTile(x, y, TileCollision.Passable);

                //fall spike long
                case 'L':
                    return LoadFallSpikeLongTile(x, y, TileCollision.Passable);

                //fall spike med
                case '#':
                    return LoadFallSpikeMedTile(x, y, TileCollision.Passable);

                //retract spike
                case '=':
                    return LoadRetractSpikeTile(x, y, "RetractSpikeUp");

                //retract spike reverse
                case '+':
                    return LoadRetractSpikeReverseTile(x, y, "RetractSpikeUp");

                //retract spike down 
                case '!':
                    return LoadRetractSpikeDownTile(x, y, "RetractSpikeDown");

                //retract spike reverse down
                case '/':
                    return LoadRetractSpikeReverseDownTile(x, y, "RetractSpikeDown");

                //laser
                case 'e':
                    return LoadLaserTile(x, y);

                //laser reverse
                case 'g':
                    return LoadLaserReverseTile(x, y);

                //laser vertical
                case 'H':
                    return LoadLaserVerticalTile(x, y);

                //laser vertical reverse
                case 'I':
                    return LoadLaserVerticalReverseTile(x, y);

                //rotating buzzsaw
                case 'W':
                    return LoadRotatingBuzzsawTile(x, y, "BuzzsawBlank");

                //bloody rotating buzzsaw
                case 'p':
                    return LoadRotatingBuzzsawTile(x, y, "BuzzsawBlood2");

                //rotating buzzsaw large
                case 'k':
                    return LoadRotatingBuzzsawLargeTile(x, y, "BuzzsawBlank");

                //rotating buzzsaw reverse
                case 'J':
                    return LoadRotatingBuzzsawReverseTile(x, y, "BuzzsawBlank");

                //bloody reverse rotating buzzsaw
                case 'K':
                    return LoadRotatingBuzzsawReverseTile(x, y, "BuzzsawBlood1");

                //blood large rotating buzzsaw
                case 'h':
                    return LoadRotatingBuzzsawLargeTile(x, y, "BuzzsawBlood1");

                //rotating buzzsaw large reverse
                case '2':
                    return LoadRotatingBuzzsawLargeReverseTile(x, y, "BuzzsawBlank");

                //bloody rotating buzzsaw large reverse
                case '3':
                    return LoadRotatingBuzzsawLargeReverseTile(x, y, "BuzzsawBlood2");

                //normal buzzsaw
                case 'Z':
                    return LoadBuzzsawTile(x, y, "BuzzsawBlank");

                //blood buzzsaw
                case 'Y':
                    return LoadBuzzsawTile(x, y, "BuzzsawBlood1");

                //darker blood buzzsaw
                case 'X':
                    return LoadBuzzsawTile(x, y, "BuzzsawBlood2");

                //vertical buzzsaw
                case 'z':
                    return LoadVerticalBuzzsawTile(x, y, "BuzzsawBlank");

                //blood vertical buzzsaw
                case 'i':
                    return LoadVerticalBuzzsawTile(x, y, "BuzzsawBlood1");

                //vertical buzzsaw moving down
                case '(':
                    return LoadVerticalBuzzsawDownTile(x, y, "BuzzsawBlank");

                //blood vertical buzzsaw moving down
                case ')':
                    return LoadVerticalBuzzsawDownTile(x, y, "BuzzsawBlood1");

                //horizontal buzzsaw
                case 'y':
                    return LoadHorizontalBuzzsawTile(x, y, "BuzzsawBlank");

                //blood horizontal buzzsaw
                case 'j':
                    return LoadHorizontalBuzzsawTile(x, y, "BuzzsawBlood2");

                //advancing buzzsaw
                case 'm':
                    return LoadAdvancingBuzzsawTile(x, y, "BuzzsawBlank");

                //advancing buzzsaw up
                case '4':
                    return LoadAdvancingBuzzsawUpTile(x, y, "BuzzsawBlank");

                //blood advancing buzzsaw up
                case '5':
                    return LoadAdvancingBuzzsawUpTile(x, y, "BuzzsawBlood2");

                //blood advancing buzzsaw
                case 'l':
                    return LoadAdvancingBuzzsawTile(x, y, "BuzzsawBlood1");

                //blood advancing buzzsaw right
                case 'P':
                    return LoadAdvancingBuzzsawRightTile(x, y, "BuzzsawBlood2");

                //advancing buzzsaw right
                case 'N':
                    return LoadAdvancingBuzzsawRightTile(x, y, "BuzzsawBlank");

                //Floating platform
                case '-':
                    // Floating platforms and the variety tiles are the cells that carry a texture
                    // in the grid itself, so DrawTiles paints them.
                    return LoadTile("Platform0", TileCollision.Platform);

                //Floating platform with One Question Mark on it 0_0
                case '~':
                    return LoadTile("PlatformQuestion0", TileCollision.Platform);
   
                // Liquefier Enemy
                case 'A':
                    return LoadEnemyTile(x, y, "MonsterA");

                // Reverse Liquefier Enemy
                case 'B':
                    return LoadEnemyReverseTile(x, y, "MonsterA");

                // Advanced Liquefier Enemy
                case 'C':
                    return LoadEnemyTile(x, y, "MonsterB");

                // D Liquefier Enemy
                case 'D':
                    return LoadEnemyTile(x, y, "MonsterD");

                // Spike
                case 'S':
                    return LoadSpikeTile(x, y, "Spike");

                // Spike Upside Down
                case 'n':
                    return LoadSpikeRoofTile(x, y, "Spike");

                // Block Spike
                case '%':
                    return LoadSpikeTile(x, y, "BlockSpike");

                // Bouncing Blocks
                case 'u':
                    return LoadBouncingBlockTile(x, y, "BounceLow");

                case 'U':
                    return LoadBouncingHighBlockTile(x, y, "BounceHigh");

                // Start 
                case '1':
                    return LoadStartTile(x, y);

                // Floor Tile
                case 'E':
                    return LoadVarietyTile("Floor", 1, TileCollision.Impassable);

                //Saw-pass tile
                case '@':
                    return LoadVarietyTile("SawPin", 1, TileCollision.Passable);

                // Brick
                case ':':
                    return LoadVarietyTile("Brick", 1, TileCollision.Impassable);

                // HalfLeft
                case '7':
                    return LoadVarietyTile("HalfLeft", 1, TileCollision.Impassable);

                // HalfRight
                case '8':
                    return LoadVarietyTile("HalfRight", 1, TileCollision.Impassable);

                // Flag (passable so double jump happens)
                case 'x':
                    return LoadVarietyTile("Flag", 1, TileCollision.Passable);

                //Party
                case ';':
                    return LoadVarietyTile("Party", 1, TileCollision.Passable);

                //Party Lie
                case '[':
                    return LoadVarietyTile("PartyLie", 1, TileCollision.Passable);

                //Death Cake
                case ']':
                    return LoadVarietyTile("Cake", 1, TileCollision.Passable);

                //Way Out Sign
                case '&':
                    return LoadVarietyTile("WayOut", 1, TileCollision.Passable);

                //Crap
                case '9':
                    return LoadVarietyTile("CrapFront", 1, TileCollision.Passable);

                //Background
                case '0':
                    return LoadVarietyTile("Background", 3, TileCollision.Passable);

                    //Moving Tiles
                case 'M':
                    return LoadMovableTile(x, y, TileCollision.Platform);

                //Low Tile
                case '*':
                    // '*' builds the same MovableTile as 'M' and goes into the same list. The only
                    // difference is that it is anchored at the cell's GetBottomCenter, not its
                    // Center.
                    return LoadMovableLowTile(x, y, TileCollision.Platform);

                //Reverse Tile
                case '{':
                    return LoadMovableRightTile(x, y, TileCollision.Platform);

                //Vertical Tile
                case 'V':
                    return LoadMovableVerticalTile(x, y, TileCollision.Platform);

                //Falling Tile
                case 'v':
                    return LoadFallingTile(x, y, TileCollision.Platform, "MovableFalling");

                //Falling Large Tile
                case '}':
                    return LoadFallingTileLarge(x, y, TileCollision.Platform, "MovableFallingLarge");

                //Travelator Left 
                case 'T':
                    // Conveyor cells are Impassable in the grid. The player stands on the grid
                    // cell, while the conveyor object moves the player and draws.
                    return LoadTravelatorLeftTile(x, y, TileCollision.Impassable, "TravelatorLeft");

                //Travelator End Left 
                case '<':
                    return LoadTravelatorLeftEndLeftTile(x, y, TileCollision.Impassable, "TravelatorEndLeft");

                //Travelator Right
                case 'R':
                    return LoadTravelatorRightTile(x, y, TileCollision.Impassable, "TravelatorRight");

                //Travelator End Right
                case '>':
                    return LoadTravelatorRightEndRightTile(x, y, TileCollision.Impassable, "TravelatorEndRight");

                //Reaction Tile
                case 'r':
                    // Only 'r' marks its cell as Reaction in the grid. Sawpass and demo blocks are
                    // Passable, so GetCollision sees only 'r'.
                    return LoadReactionBlockTile(x, y);

                //Sawpass Reaction Tile
                case ',':
                    return LoadAdvanceSawReactionBlockTile(x, y);

                //Demo Run Block
                case 's':
                    return LoadDemoRunBlockTile(x, y);

                //Demo Run Stop Block
                case 'O':
                    return LoadDemoStopRunBlockTile(x, y);


                //Dissapear Tiles
                case 'd':
                    return LoadDissapearTile(x, y, TileCollision.Dissapear);

                //Reverse Dissapear Tiles
                case 'f':
                    return LoadDissapearReverseTile(x, y, TileCollision.DissapearReverse);


                //cannon left
                case 'c':
                    return LoadCannonLeftTile(x, y);

                //cannon up
                case 'q':
                    return LoadCannonUpTile(x, y);

                //cannon down
                case 'Q':
                    return LoadCannonDownTile(x, y);

                //cannon right
                case 'a':
                    return LoadCannonRightTile(x, y);

                //cannon rotating
                case '6':
                    return LoadRotatingCannonTile(x, y);

                //CCTV corners
                case 't':
                    return LoadCCTVTile(x, y, "CCTVTop");
                case 'o':
                    return LoadCCTVTile(x, y, "CCTVLeft");
                case 'w':
                    return LoadCCTVTile(x, y, "CCTVRight");

                // Unknown tile type character
                default:
                    // Any character not listed here stops loading and reports its column and row,
                    // including a stray space or tab in the file.
                    throw new NotSupportedException(String.Format("Unsupported tile type character '{0}' at position {1}, {2}.", tileType, x, y));
            }
        }

        /// <summary>
        /// Demo Player tile g
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadDemoPlayerTile(int x, int y)
        {
            demoStartPosition = GetBounds(x, y).GetBottomCenter();
            demoPlayer = new DemoPlayer(this, demoStartPosition);

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Dissapear Tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadDissapearTile(int x, int y, TileCollision collision)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();

            dissapearTiles.Add(new DissapearTile(this, new Vector2(position.X, position.Y), collision));
            return new Tile(null, TileCollision.Dissapear);
        }

        /// <summary>
        /// Dissapear Reverse Tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadDissapearReverseTile(int x, int y, TileCollision collision)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();

            dissapearReverseTiles.Add(new DissapearReverseTile(this, new Vector2(position.X, position.Y), collision));
            return new Tile(null, TileCollision.DissapearReverse);
        }

        /// <summary>
        /// Load Position specific movable tile
        /// </summary>
        /// <param name="x">x</param>
        /// <param name="y">y</param>
        /// <param name="collision">tilecollision check.</param>
        private Tile LoadMovableTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;
            movableTiles.Add(new MovableTile(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Load Right Moving Move Tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadMovableRightTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;

            movableRightTiles.Add(new MovableRightTile(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Load Moving Tile Low
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadMovableLowTile(int x, int y, TileCollision collision)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            movableTiles.Add(new MovableTile(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Vertical Move Call
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadMovableVerticalTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;
            movableVerticalTiles.Add(new MovableVertical(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Falling tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadFallingTile(int x, int y, TileCollision collision, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            fallingTiles.Add(new FallingTile(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Falling large tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadFallingTileLarge(int x, int y, TileCollision collision, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            fallingTilesLarge.Add(new FallingTileLarge(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Travelator left tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadTravelatorLeftTile(int x, int y, TileCollision collision, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            travelatorLeftTiles.Add(new TravelatorLeft(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Impassable);
        }

        /// <summary>
        /// Travelator left edge tile (for animation reasons)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadTravelatorLeftEndLeftTile(int x, int y, TileCollision collision, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            travelatorLeftEndLeftTiles.Add(new TravelatorLeft(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Impassable);
        }

        /// <summary>
        /// Travelator right tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadTravelatorRightTile(int x, int y, TileCollision collision, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            travelatorRightTiles.Add(new TravelatorRight(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Impassable);
        }

        /// <summary>
        /// Travelator right edge tile (for animation reasons)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadTravelatorRightEndRightTile(int x, int y, TileCollision collision, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            travelatorRightEndRightTiles.Add(new TravelatorRight(this, new Vector2(position.X, position.Y), collision, spriteSet));

            return new Tile(null, TileCollision.Impassable);
        }

        /// <summary>
        /// Loads a tile with a random appearance.
        /// </summary>
        /// <param name="baseName">the string name.</param>
        /// <param name="variationCount">number of tiles to load with different skins.</param>
        /// <param name="collision">tile collision's official position check.</param>
        /// <returns></returns>
        private Tile LoadVarietyTile(string baseName, int variationCount, TileCollision collision)
        {
            // random.Next(n) returns 0 to n-1. With one variation the name is always baseName +
            // "0" (e.g. "Floor0"), and "Background" picks one of Background0 to Background2. The
            // Random has a fixed seed, and both grids draw from it in reading order, so the same
            // files give the same picks on every load.
            int index = random.Next(variationCount);
            return LoadTile(baseName + index, collision);
        }

        /// <summary>
        /// Load Specific Tile.
        /// </summary>
        /// <param name="name">variable name</param>
        /// <param name="collision">collision check</param>
        /// <returns></returns>
        private Tile LoadTile(string name, TileCollision collision)
        {
            // ContentManager caches by asset name, so every tile with the same name shares one
            // texture. All of them are released when Dispose unloads this manager.
            return new Tile(Content.Load<Texture2D>("Tiles/" + name), collision);
        }

        /// <summary>
        /// Instantiates a player, puts him in the level, and remembers where to put him when he is resurrected.
        /// </summary>
        private Tile LoadStartTile(int x, int y)
        {
            start = GetBounds(x, y).GetBottomCenter();
            player = new Player(this, start);

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates an enemy and puts him in the level.
        /// </summary>
        private Tile LoadEnemyTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            enemies.Add(new Enemy(this, position, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Reverse enemy load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadEnemyReverseTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            enemiesReverse.Add(new EnemyReverse(this, position, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Loads a Bouncing Block
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns> 
        private Tile LoadBouncingBlockTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            bouncingBlocks.Add(new BounceBlock(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Loads a High Bouncing Block Separately for search optimisation.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadBouncingHighBlockTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            bouncingHighBlocks.Add(new BounceBlock(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Reaction block Call from Load Tile.
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadReactionBlockTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            reactionBlocks.Add(new ReactionBlock(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Reaction);
        }

        /// <summary>
        /// Sawpass Reaction Block
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadAdvanceSawReactionBlockTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            advanceSawReactionBlocks.Add(new ReactionBlock(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Demo Run Block
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadDemoRunBlockTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            demoRunBlocks.Add(new ReactionBlock(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Demo Run Stop Block
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadDemoStopRunBlockTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            demoStopRunBlocks.Add(new ReactionBlock(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates a spike and puts it in the level.
        /// </summary>
        private Tile LoadSpikeTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            spikes.Add(new Spike(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Spike Roof gen drop
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadSpikeRoofTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            spikesRoof.Add(new SpikeRoof(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Instantiates a gem and puts it in the level.
        /// </summary>
        private Tile LoadGemTile(int x, int y, string spriteSet)
        {
            // Gems, saws, fall spikes and moving tiles sit at the cell's Center, which uses
            // integer division and so lands on a whole pixel. Most other objects use
            // GetBottomCenter.
            Point position = GetBounds(x, y).Center;
            gems.Add(new Gem(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Loads a fallspike into the level
        /// </summary>
        /// <param name="x">x POS</param>
        /// <param name="y">y POS</param>
        /// <param name="collision">collision INT</param>
        /// <returns>position</returns>
        private Tile LoadFallSpikeTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;
            fallspikes.Add(new FallSpike(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Load a fallspike med tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadFallSpikeMedTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;
            fallSpikeMeds.Add(new FallSpikeMed(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Load fallspike long tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="collision"></param>
        /// <returns></returns>
        private Tile LoadFallSpikeLongTile(int x, int y, TileCollision collision)
        {
            Point position = GetBounds(x, y).Center;
            fallSpikeLongs.Add(new FallSpikeLong(this, new Vector2(position.X, position.Y), collision));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Retract spike tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRetractSpikeTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            retractSpikes.Add(new RetractSpike(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Retract spike tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRetractSpikeReverseTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            retractSpikesReverse.Add(new RetractSpikeReverse(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Load Retract spike down
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRetractSpikeDownTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            retractSpikesDown.Add(new RetractSpikeDown(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Reverse Down Spike Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRetractSpikeReverseDownTile(int x, int y, string spriteSet)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            retractSpikesReverseDown.Add(new RetractSpikeReverseDown(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Laser Tile Call
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadLaserTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            lasers.Add(new Laser(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Reverse laser tile call
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadLaserReverseTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            lasersReverse.Add(new LaserReverse(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Vertical Laser Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadLaserVerticalTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            lasersVertical.Add(new LaserVertical(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Reverse Vertical Laser Load Tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadLaserVerticalReverseTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            lasersVerticalReverse.Add(new LaserVerticalReverse(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Buzzsaw Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadBuzzsawTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            buzzsaws.Add(new Buzzsaw(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Rotating buzzsaw tile load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRotatingBuzzsawTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            rotatingBuzzsaws.Add(new RotatingBuzzsaw(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Rotating buzzsaw large laod
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRotatingBuzzsawLargeTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            rotatingBuzzsawsLarge.Add(new RotatingBuzzsawLarge(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Rotating buzzsaw large reverse load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRotatingBuzzsawLargeReverseTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            rotatingBuzzsawsLargeReverse.Add(new RotatingBuzzsawLargeReverse(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Rotating buzzsaw reverse load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadRotatingBuzzsawReverseTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            rotatingBuzzsawsReverse.Add(new RotatingBuzzsawReverse(this, new Vector2(position.X, position.Y), spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Vertical Buzzsaw Call
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadVerticalBuzzsawTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            verticalBuzzsaws.Add(new VerticalBuzzsaw(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Vertical Buzzsaw Down Tile (inverted)
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadVerticalBuzzsawDownTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            verticalBuzzsawsDown.Add(new VerticalBuzzsawDown(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Horizontal Buzzsaw tile load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadHorizontalBuzzsawTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            horizontalBuzzsaws.Add(new HorizontalBuzzsaw(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Advancing Buzzsaw tile load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadAdvancingBuzzsawTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            advancingBuzzsaws.Add(new AdvancingBuzzsaw(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Advancing buzzsaw Up load tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadAdvancingBuzzsawUpTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            advancingBuzzsawsUp.Add(new AdvancingBuzzsawUp(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Advancing buzzsaw Right load tile
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadAdvancingBuzzsawRightTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            advancingBuzzsawsRight.Add(new AdvancingBuzzsawRight(this, new Vector2(position.X, position.Y), TileCollision.Passable, spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Cannon left Tile load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadCannonLeftTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            cannonLefts.Add(new CannonLeft(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Cannon Up Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadCannonUpTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            cannonUps.Add(new CannonUp(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Cannon Down Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadCannonDownTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            cannonDowns.Add(new CannonDown(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }
        
        /// <summary>
        /// Cannon Right Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadCannonRightTile(int x, int y)
        {
            Vector2 position = GetBounds(x, y).GetBottomCenter();
            cannonRights.Add(new CannonRight(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Rotating Cannon Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <returns></returns>
        private Tile LoadRotatingCannonTile(int x, int y)
        {
            Point position = GetBounds(x, y).Center;
            rotatingCannons.Add(new RotatingCannon(this, new Vector2(position.X, position.Y)));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// CCTV Corner variation Tile Load
        /// </summary>
        /// <param name="x"></param>
        /// <param name="y"></param>
        /// <param name="spriteSet"></param>
        /// <returns></returns>
        private Tile LoadCCTVTile(int x, int y, string spriteSet)
        {
            Point position = GetBounds(x, y).Center;
            cctvs.Add(new CCTV(this, new Vector2(position.X, position.Y),spriteSet));

            return new Tile(null, TileCollision.Passable);
        }

        /// <summary>
        /// Unloads the level content.
        /// </summary>
        public void Dispose()
        {
            // Unload releases every asset loaded through this level's manager, including tile,
            // layer and HUD textures. The level must not be drawn after this.
            Content.Unload();
        }

        /// <summary>
        /// Gets the collision mode of the tile at a particular location.
        /// </summary>
        public TileCollision GetCollision(int x, int y)
        {
            // Columns outside the grid act as solid walls, so the player cannot leave sideways.
            // Rows above and below are open: the player can jump past the top and falls out of the
            // bottom, where Update kills them.
            if (x < 0 || x >= Width)
                return TileCollision.Impassable;
            if (y < 0 || y >= Height)
                return TileCollision.Passable;

            return tiles[x, y].Collision;
        }

        /// <summary>
        /// Gets the bounding rectangle of a tile in world space.
        /// </summary>        
        public Rectangle GetBounds(int x, int y)
        {
            // This is the pixel rectangle of cell (x, y). With 40×30 tiles, cell (3, 2) covers x
            // 120 to 160 and y 60 to 90.
            return new Rectangle(x * Tile.Width, y * Tile.Height, Tile.Width, Tile.Height);
        }

        /// <summary>
        /// Width of level measured in tiles.
        /// </summary>
        public int Width
        {
            // Both sizes come from the foreground grid. The background grid is read and drawn
            // within the same limits.
            get { return tiles.GetLength(0); }
        }

        /// <summary>
        /// Height of the level measured in tiles.
        /// </summary>
        public int Height
        {
            get { return tiles.GetLength(1); }
        }

        /// <summary>
        /// Updates all objects in the world and performs collision between them.
        /// </summary>
        public void Update(GameTime gameTime, KeyboardState keyboardState, GamePadState gamePadState, TimeSpan stageTime)
        {
            // The demo branch updates only the demo player, gems and enemies. Platforms and
            // hazards stand still, and nothing kills in demo mode.
            if (isDemo)
            {
                if (ReachedExit)
                {
                    // After the demo has collected every gem, only this timer moves and the level
                    // itself stops updating.
                    demoCompletedTimer -= gameTime.ElapsedGameTime;
                }
                else
                {
                    DemoPlayer.Update(gameTime);
                    UpdateGems(gameTime);
                    UpdateEnemies(gameTime);
                }
            }
            else if (!isDemo)
            {
                 // The caller owns the elapsed stage time. It is copied here only so Draw can show
                 // it, and only in normal play.
                 this.stageTime = stageTime;

                // Dead, finished and playing are exclusive states. While the player is dead or the
                // level is finished, the world is frozen and only the matching timer counts down.
                if (!Player.IsAlive)
                {
                    deathTimer -= gameTime.ElapsedGameTime;

                    // deathTimer starts at 1.5 s, so this window covers the first 0.3 s after
                    // death (1.5 down to 1.2). Outside it, vibration is switched off. This method
                    // only counts the timer down.
                    if (deathTimer >= TimeSpan.FromSeconds(1.2) && deathTimer < TimeSpan.FromSeconds(1.5))
                    {
                        PressStartScreen.vibration = true;
                    }
                    else
                    {
                        PressStartScreen.vibration = false;
                    }
                }
                else if (ReachedExit)
                {
                    completedTimer -= gameTime.ElapsedGameTime;
                }
                else
                {
                    Player.Update(gameTime, keyboardState, gamePadState);

                    // Platforms and conveyors update after Player.Update. The player has already
                    // moved on their own this frame and is then carried by each platform's
                    // velocity. The hazard checks below all test this final position.
                    UpdateMovableTiles(gameTime);
                    UpdateMovableRightTile(gameTime);
                    UpdateMovableVerticalTiles(gameTime);
                    UpdateFallingTiles(gameTime);
                    UpdateFallingTilesLarge(gameTime);

                    UpdateTravelatorLeftTiles(gameTime);
                    UpdateTravelatorLeftEndLeftTiles(gameTime);
                    UpdateTravelatorRightTiles(gameTime);
                    UpdateTravelatorRightEndRightTiles(gameTime);

                    UpdateGems(gameTime);
                    UpdateFallSpike(gameTime);
                    UpdateFallSpikeMeds(gameTime);
                    UpdateFallSpikeLongs(gameTime);
                    UpdateRetractSpikeTiles(gameTime);
                    UpdateRetractSpikeReverseTiles(gameTime);
                    UpdateRetractSpikeDownTiles(gameTime);
                    UpdateRetractSpikeReverseDownTiles(gameTime);
                    UpdateLaserTiles(gameTime);
                    UpdateLaserReverseTiles(gameTime);
                    UpdateLaserVerticalTiles(gameTime);
                    UpdateLaserVerticalReverseTiles(gameTime);

                    UpdateBuzzsaws(gameTime);
                    UpdateRotatingBuzzsaws(gameTime);
                    UpdateRotatingBuzzsawsLarge(gameTime);
                    UpdateRotatingBuzzsawsLargeReverse(gameTime);
                    UpdateRotatingBuzzsawsReverse(gameTime);
                    UpdateVerticalBuzzsaws(gameTime);
                    UpdateVerticalBuzzsawsDown(gameTime);
                    UpdateHorizontalBuzzsaws(gameTime);
                    UpdateAdvancingBuzzsaws(gameTime);
                    UpdateAdvancingBuzzsawsUp(gameTime);
                    UpdateAdvancingBuzzsawsRight(gameTime);

                    UpdateEnemies(gameTime);
                    UpdateEnemiesReverse(gameTime);

                    UpdateSpikes(gameTime);
                    UpdateSpikesRoof(gameTime);

                    UpdateBounceBlock(gameTime);
                    UpdateBounceHighBlock(gameTime);

                    UpdateDissapearTiles(gameTime);
                    UpdateDissapearReverseTiles(gameTime);

                    UpdateCannonLeftTiles(gameTime);
                    UpdateCannonUpTiles(gameTime);
                    UpdateCannonDownTiles(gameTime);
                    UpdateCannonRightTiles(gameTime);
                    UpdateRotatingCannonTiles(gameTime);
                    UpdateCCTV(gameTime);

                    // This fires once the player's top edge is at or below the bottom of the grid,
                    // which is Height * Tile.Height pixels (e.g. 15 rows of 30 px give 450).
                    // GetCollision treats rows below the grid as passable, so nothing stops the
                    // fall before this check.
                    if (!(Player.BoundingRectangle.Top < Height * Tile.Height))
                        OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Animates the melting away of already collected dissapearing tiles
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateDissapearTiles(GameTime gameTime)
        {
            for (int i = 0; i < dissapearTiles.Count; ++i)
            {
                DissapearTile tile = dissapearTiles[i];
                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Animates the melting away of already collected reverse dissapearing tiles
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateDissapearReverseTiles(GameTime gameTime)
        {
            for (int i = 0; i < dissapearReverseTiles.Count; ++i)
            {
                DissapearReverseTile tile = dissapearReverseTiles[i];
                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Trigger movement of movable platforms and their collision fixes and positions plus reaction blocks
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateMovableTiles(GameTime gameTime)
        {
            for (int i = 0; i < movableTiles.Count; ++i)
            {
                MovableTile tile = movableTiles[i];
                tile.Update(gameTime);

                for (int j = 0; j < reactionBlocks.Count; j++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[j];

                    //if platform hits reaction block it turns
                    if (tile.BoundingRectangle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        // Reversal negates the enum's integer value, so FaceDirection needs its
                        // two directions to be opposite numbers. The flip happens on every frame
                        // the rectangles overlap. A tile still touching the block on the next
                        // update flips back, and one touching two blocks at once ends up
                        // unchanged.
                        tile.Direction = (FaceDirection)(-(int)tile.Direction);
                    }
                }

                for (int k = 0; k < advanceSawReactionBlocks.Count; k++)
                {
                    ReactionBlock reactionSawBlock = advanceSawReactionBlocks[k];

                    if (tile.BoundingRectangle.Intersects(reactionSawBlock.BoundingRectangle))
                    {
                        // A sawpass block only sets stop. This class never clears it, so the tile
                        // stays halted from then on.
                        tile.stop = true;
                    }
                }

                if (tile.PlayerIsOn)
                {
                    // Velocity is added as a whole-frame offset, not scaled by elapsed time. This
                    // runs only in normal play, where player is set.
                    player.Position += tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Trigger movement of movable platforms and their collision fixes and positions plus reaction blocks (RIGHT VARIANT)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateMovableRightTile(GameTime gameTime)
        {
            for (int i = 0; i < movableRightTiles.Count; ++i)
            {
                MovableRightTile tile = movableRightTiles[i];
                tile.Update(gameTime);

                for (int j = 0; j < reactionBlocks.Count; j++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[j];

                    //if platform hits reaction block it turns
                    if (tile.BoundingRectangle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        tile.Direction = (FaceDirection)(-(int)tile.Direction);
                    }
                }

                for (int k = 0; k < advanceSawReactionBlocks.Count; k++)
                {
                    ReactionBlock reactionSawBlock = advanceSawReactionBlocks[k];

                    if (tile.BoundingRectangle.Intersects(reactionSawBlock.BoundingRectangle))
                    {
                        tile.stop = true;
                    }
                }

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Trigger movement of movable platforms and their collision fixes and positions plus reaction blocks (VERTICAL VARIANT)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateMovableVerticalTiles(GameTime gameTime)
        {
            // Vertical tiles only reverse on reaction blocks. Sawpass blocks are not checked for
            // them, so they never stop.
            for (int i = 0; i < movableVerticalTiles.Count; ++i)
            {
                MovableVertical tile = movableVerticalTiles[i];
                tile.Update(gameTime);

                for (int j = 0; j < reactionBlocks.Count; j++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[j];

                    //if platform hits reaction block it turns
                    if (tile.BoundingRectangle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        tile.Direction = (FaceDirection)(-(int)tile.Direction);
                    }
                }

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Updates all falling tiles
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateFallingTiles(GameTime gameTime)
        {
            for (int i = 0; i < fallingTiles.Count; ++i)
            {
                FallingTile tile = fallingTiles[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }

                if (!(tile.BoundingRectangle.Top < Height * Tile.Height))
                {
                    // A falling tile is dropped once its top edge passes the bottom of the grid.
                    // The player is carried one last time before removal, and i-- keeps the next
                    // tile from being skipped.
                    fallingTiles.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Updates all falling large tiles
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateFallingTilesLarge(GameTime gameTime)
        {
            for (int i = 0; i < fallingTilesLarge.Count; ++i)
            {
                FallingTileLarge tile = fallingTilesLarge[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }

                // Same removal rule as small falling tiles: off the bottom of the grid, then i--
                // so no tile is skipped.
                if (!(tile.BoundingRectangle.Top < Height * Tile.Height))
                {
                    fallingTilesLarge.RemoveAt(i--);
                }
            }
        }

        /// <summary>
        /// Travelators
        /// </summary>
        private void UpdateTravelatorLeftTiles(GameTime gameTime)
        {
            for (int i = 0; i < travelatorLeftTiles.Count; ++i)
            {
                TravelatorLeft tile = travelatorLeftTiles[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    // Left conveyors subtract Velocity and right ones add it, so the same Velocity
                    // pushes opposite ways depending on which list holds the tile.
                    player.Position -= tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Te Left Travelators
        /// </summary>
        private void UpdateTravelatorLeftEndLeftTiles(GameTime gameTime)
        {
            for (int i = 0; i < travelatorLeftEndLeftTiles.Count; ++i)
            {
                TravelatorLeft tile = travelatorLeftEndLeftTiles[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    player.Position -= tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Right Travelators
        /// </summary>
        private void UpdateTravelatorRightTiles(GameTime gameTime)
        {
            for (int i = 0; i < travelatorRightTiles.Count; ++i)
            {
                TravelatorRight tile = travelatorRightTiles[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Right Travelators
        /// </summary>
        private void UpdateTravelatorRightEndRightTiles(GameTime gameTime)
        {
            for (int i = 0; i < travelatorRightEndRightTiles.Count; ++i)
            {
                TravelatorRight tile = travelatorRightEndRightTiles[i];
                tile.Update(gameTime);

                if (tile.PlayerIsOn)
                {
                    player.Position += tile.Velocity;
                }
            }
        }

        /// <summary>
        /// Falls down from white tile movements
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateFallSpike(GameTime gameTime)
        {
            for (int i = 0; i < fallspikes.Count; ++i)
            {
                FallSpike tile = fallspikes[i];

                tile.Update(gameTime);

                // Fall spikes kill through KillRectangle, not BoundingRectangle. Player.isAlive is
                // read on every check, so a player already marked dead earlier in the frame is not
                // killed again.
                if (tile.KillRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Falls Down From Hardcoded Position
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateFallSpikeLongs(GameTime gameTime)
        {
            for (int i = 0; i < fallSpikeLongs.Count; ++i)
            {
                FallSpikeLong tile = fallSpikeLongs[i];

                tile.Update(gameTime);

                if (tile.KillRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Falls Down From Hardcoded Position (small)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateFallSpikeMeds(GameTime gameTime)
        {
            for (int i = 0; i < fallSpikeMeds.Count; ++i)
            {
                FallSpikeMed tile = fallSpikeMeds[i];

                tile.Update(gameTime);

                if (tile.KillRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Extends or retracts spikes at a regular interval
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRetractSpikeTiles(GameTime gameTime)
        {
            for (int i = 0; i < retractSpikes.Count; ++i)
            {
                RetractSpike tile = retractSpikes[i];

                tile.Update(gameTime);

                // Retracting spikes and lasers kill only while isOn. Touching one that is off does
                // nothing.
                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Extends or retracts spikes at a regular interval (reverse)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRetractSpikeReverseTiles(GameTime gameTime)
        {
            for (int i = 0; i < retractSpikesReverse.Count; ++i)
            {
                RetractSpikeReverse tile = retractSpikesReverse[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Extends or retracts spikes at a regular interval (down)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRetractSpikeDownTiles(GameTime gameTime)
        {
            for (int i = 0; i < retractSpikesDown.Count; ++i)
            {
                RetractSpikeDown tile = retractSpikesDown[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Extends or retracts spikes at a regular interval (reverse down)
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRetractSpikeReverseDownTiles(GameTime gameTime)
        {
            for (int i = 0; i < retractSpikesReverseDown.Count; ++i)
            {
                RetractSpikeReverseDown tile = retractSpikesReverseDown[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Laser extender
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateLaserTiles(GameTime gameTime)
        {
            for (int i = 0; i < lasers.Count; ++i)
            {
                Laser tile = lasers[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Reverse Laser extender
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateLaserReverseTiles(GameTime gameTime)
        {
            for (int i = 0; i < lasersReverse.Count; ++i)
            {
                LaserReverse tile = lasersReverse[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Vertical Laser extender
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateLaserVerticalTiles(GameTime gameTime)
        {
            for (int i = 0; i < lasersVertical.Count; ++i)
            {
                LaserVertical tile = lasersVertical[i];

                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Reverse Vertical Laser extender
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateLaserVerticalReverseTiles(GameTime gameTime)
        {
            for (int i = 0; i < lasersVerticalReverse.Count; ++i)
            {
                LaserVerticalReverse tile = lasersVerticalReverse[i];
 
                tile.Update(gameTime);

                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive && tile.isOn)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Animates each gem and checks to allows the player to collect them.
        /// </summary>
        private void UpdateGems(GameTime gameTime)
        {
            for (int i = 0; i < gems.Count; ++i)
            {
                Gem gem = gems[i];

                gem.Update(gameTime);

                if (!isDemo)
                {
                    if (gem.BoundingCircle.Intersects(Player.BoundingRectangle))
                    {
                        // The gem is removed before OnGemCollected runs, so gems.Count there
                        // already leaves it out and reaches zero exactly when the last gem is
                        // taken. With these two lines swapped, the level would never see its final
                        // gem as collected. The index steps back so the gem that slides into slot
                        // i is not skipped.
                        gems.RemoveAt(i--);
                        OnGemCollected(gem, Player);
                    }
                }

                if (isDemo)
                {
                    if (gem.BoundingCircle.Intersects(demoPlayer.BoundingRectangle))
                    {
                        gems.RemoveAt(i--);
                        // Player is null in demo mode, because no start tile was read, so the gem
                        // is handed a null collector. OnGemCollected then ends the demo through
                        // demoPlayer, not Player.
                        OnGemCollected(gem, Player);
                    }
                }
                
            }
        }

        /// <summary>
        /// Update all buzzsaws in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateBuzzsaws(GameTime gameTime)
        {
            // foreach is used, so no saw list may change while its saws update.
            foreach (Buzzsaw buzzsaw in buzzsaws)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Update all rotating buzzsaws in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRotatingBuzzsaws(GameTime gameTime)
        {
            foreach (RotatingBuzzsaw buzzsaw in rotatingBuzzsaws)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Update all rotating buzzsaws large in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRotatingBuzzsawsLarge(GameTime gameTime)
        {
            foreach (RotatingBuzzsawLarge buzzsaw in rotatingBuzzsawsLarge)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Update all rotating buzzsaws large reverse in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRotatingBuzzsawsLargeReverse(GameTime gameTime)
        {
            foreach (RotatingBuzzsawLargeReverse buzzsaw in rotatingBuzzsawsLargeReverse)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Update all rotating buzzsaws reverse in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRotatingBuzzsawsReverse(GameTime gameTime)
        {
            foreach (RotatingBuzzsawReverse buzzsaw in rotatingBuzzsawsReverse)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Update all vertical buzzsaws in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateVerticalBuzzsaws(GameTime gameTime)
        {
            foreach (VerticalBuzzsaw buzzsaw in verticalBuzzsaws)
            {
                buzzsaw.Update(gameTime);

                // The kill check uses the saw's position after its own Update and before any
                // reversal this frame.
                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                //if hit reaction blocks, reverse
                for (int i = 0; i < reactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        // The reversal negates the enum's value, as for moving tiles, and it
                        // repeats on every frame the saw overlaps a block.
                        buzzsaw.Direction = (FaceDirection)(-(int)buzzsaw.Direction);
                    }
                }
            }
        }

        /// <summary>
        /// Update all vertical buzzsaws that move down in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateVerticalBuzzsawsDown(GameTime gameTime)
        {
            foreach (VerticalBuzzsawDown buzzsaw in verticalBuzzsawsDown)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                //if hit reaction blocks, reverse
                for (int i = 0; i < reactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        buzzsaw.Direction = (FaceDirection)(-(int)buzzsaw.Direction);
                    }
                }
            }
        }

        /// <summary>
        /// Update all horizontal buzzsaws in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateHorizontalBuzzsaws(GameTime gameTime)
        {
            foreach (HorizontalBuzzsaw buzzsaw in horizontalBuzzsaws)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                //if hit reaction blocks, reverse
                for (int i = 0; i < reactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = reactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        buzzsaw.Direction = (FaceDirection)(-(int)buzzsaw.Direction);
                    }
                }
            }
        }

        /// <summary>
        /// Update all advancing buzzsaws in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateAdvancingBuzzsaws(GameTime gameTime)
        {
            foreach (AdvancingBuzzsaw buzzsaw in advancingBuzzsaws)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                for (int i = 0; i < advanceSawReactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = advanceSawReactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        // An advancing saw stops for good on a sawpass block, since this class
                        // never clears stop. It keeps killing where it rests.
                        buzzsaw.stop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Update all advancing buzzsaws up in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateAdvancingBuzzsawsUp(GameTime gameTime)
        {
            foreach (AdvancingBuzzsawUp buzzsaw in advancingBuzzsawsUp)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                for (int i = 0; i < advanceSawReactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = advanceSawReactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        buzzsaw.stop = true;
                    }
                }
            }
        }

        /// <summary>
        /// Update all advancing buzzsaws right in the level
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateAdvancingBuzzsawsRight(GameTime gameTime)
        {
            foreach (AdvancingBuzzsawRight buzzsaw in advancingBuzzsawsRight)
            {
                buzzsaw.Update(gameTime);

                if (buzzsaw.BoundingCircle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }

                for (int i = 0; i < advanceSawReactionBlocks.Count; i++)
                {
                    ReactionBlock reactionBlock = advanceSawReactionBlocks[i];

                    if (buzzsaw.BoundingCircle.Intersects(reactionBlock.BoundingRectangle))
                    {
                        buzzsaw.stop = true;
                    }
                }
            }
        }


        private void UpdateCCTV(GameTime gameTime)
        {
            for (int i = 0; i < cctvs.Count; ++i)
            {
                CCTV tile = cctvs[i];

                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Animates each enemy and allow them to kill the player.
        /// </summary>
        private void UpdateEnemies(GameTime gameTime)
        {
            foreach (Enemy enemy in enemies)
            {
                enemy.Update(gameTime);

                // Touching an enemy Is Fatal
                if (!isDemo && enemy.IsAlive && enemy.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    // This is reached only in normal play. The condition tests isDemo first, so &&
                    // stops before Player, which is null in demo mode, is read. Only these enemies
                    // pass themselves as the killer; every other hazard passes null.
                    OnPlayerKilled(enemy);
                }
            }
        }

        /// <summary>
        /// Animates each enemy and allow them to kill the player (reverse direction)
        /// </summary>
        private void UpdateEnemiesReverse(GameTime gameTime)
        {
            foreach (EnemyReverse enemyReverse in enemiesReverse)
            {
                enemyReverse.Update(gameTime);

                // Touching an enemy Is Fatal
                if (enemyReverse.IsAlive && enemyReverse.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    // Reverse enemies pass null as the killer. There is no demo test here because
                    // this runs only in normal play.
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Updates Only Spikes
        /// </summary>
        private void UpdateSpikes(GameTime gameTime)
        {
            // Plain spikes have no Update; only contact is checked.
            foreach (Spike spike in spikes)
            {
                if (spike.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Updates Only Spikes Roof
        /// </summary>
        private void UpdateSpikesRoof(GameTime gameTime)
        {
            foreach (SpikeRoof spike in spikesRoof)
            {
                if (spike.BoundingRectangle.Intersects(Player.BoundingRectangle) && Player.isAlive)
                {
                    OnPlayerKilled(null);
                }
            }
        }

        /// <summary>
        /// Bounces the player a little higher
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateBounceBlock(GameTime gameTime)
        {
            foreach (BounceBlock tile in bouncingBlocks)
            {
                // The bouncing flag makes a block fire once per contact. Without it, the upward
                // velocity would be reapplied on every frame the player overlaps the block.
                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && tile.bouncing == false)
                {
                    tile.bouncing = true;
                    player.isOnGround = false;
                    player.jumpTime = 0.0f;
                    // Negative Y points up on screen: -1500 for low blocks against -1750 for high
                    // ones.
                    player.velocity.Y = DEFAULT_BOUNCE_VELOCITY;
                    tile.bounceSound();

                    if (Player.isAlive)
                    {
                        player.sprite.PlayAnimation(player.jumpAnimation);
                    }
                }

                if (tile.bouncing == true)
                {
                    // activeBounce is one timer shared by every block in both bounce lists. Each
                    // block that is bouncing takes this frame's time from it, so two blocks
                    // bouncing at once drain it twice as fast.
                    activeBounce -= gameTime.ElapsedGameTime;
                }

                // When the shared 0.2 s runs out, only the block being visited is cleared and the
                // timer refilled. A block bouncing alone re-arms after about 0.2 s, or 12 frames
                // at 60 fps.
                if (activeBounce <= TimeSpan.Zero)
                {
                    tile.bouncing = false;
                    activeBounce = TimeSpan.FromSeconds(0.2);
                }
            }
        }

        /// <summary>
        /// Bounces
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateBounceHighBlock(GameTime gameTime)
        {
            foreach (BounceBlock tile in bouncingHighBlocks)
            {
                if (tile.BoundingRectangle.Intersects(Player.BoundingRectangle) && tile.bouncing == false)
                {
                    tile.bouncing = true;
                    player.isOnGround = false;
                    player.jumpTime = 0.0f;
                    player.velocity.Y = HIGH_BOUNCE_VELOCITY;
                    tile.bounceSound();

                    if (Player.isAlive)
                    {
                        player.sprite.PlayAnimation(player.jumpAnimation);
                    }
                }

                // Same shared timer as for low blocks. High and low blocks drain the same
                // activeBounce.
                if (tile.bouncing == true)
                {
                    activeBounce -= gameTime.ElapsedGameTime;
                }

                if (activeBounce <= TimeSpan.Zero)
                {
                    tile.bouncing = false;
                    activeBounce = TimeSpan.FromSeconds(0.2);
                }
            }
        }

        /// <summary>
        /// Allows Left Cannon Clearance
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateCannonLeftTiles(GameTime gameTime)
        {
            for (int i = 0; i < cannonLefts.Count; ++i)
            {
                CannonLeft tile = cannonLefts[i];

                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Cannon up upd
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateCannonUpTiles(GameTime gameTime)
        {
            for (int i = 0; i < cannonUps.Count; ++i)
            {
                CannonUp tile = cannonUps[i];

                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Cannon Down upd
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateCannonDownTiles(GameTime gameTime)
        {
            for (int i = 0; i < cannonDowns.Count; ++i)
            {
                CannonDown tile = cannonDowns[i];

                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Cannon Right upd
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateCannonRightTiles(GameTime gameTime)
        {
            for (int i = 0; i < cannonRights.Count; ++i)
            {
                CannonRight tile = cannonRights[i];

                tile.Update(gameTime);
            }
        }

        /// <summary>
        /// Cannon Rotator upd
        /// </summary>
        /// <param name="gameTime"></param>
        private void UpdateRotatingCannonTiles(GameTime gameTime)
        {
            for (int i = 0; i < rotatingCannons.Count; ++i)
            {
                RotatingCannon tile = rotatingCannons[i];

                tile.Update(gameTime);
            }
        }


        /// <summary>
        /// Called when a gem is collected.
        /// </summary>
        /// <param name="gem">The gem that was collected.</param>
        /// <param name="collectedBy">The player who collected this gem.</param>
        private void OnGemCollected(Gem gem, Player collectedBy)
        {
            gem.OnCollected(collectedBy);

            if (!isDemo)
            {
                // Collecting the last gem ends the level. reachedExit is set here, and Update then
                // runs completedTimer in place of the world.
                if (gems.Count == 0)
                {
                    Player.OnReachedExit();
                    reachedExit = true;
                }
            }

            if (isDemo)
            {
                if (gems.Count == 0)
                {
                    // In demo mode the last gem ends the demo, and Update then runs
                    // demoCompletedTimer.
                    demoPlayer.OnReachedExit();
                    reachedExit = true;
                }
            }
        }

        /// <summary>
        /// Called when the player is killed.
        /// </summary>
        /// <param name="killedBy">
        /// The enemy who killed the player. This is null if the player was not killed by an
        /// enemy, such as when a player falls into a hole.
        /// </param>
        public void OnPlayerKilled(Enemy killedBy)
        {
            // Within this class this is reached only in normal play, because Player is null in
            // demo mode.
            Player.OnKilled(killedBy);
        }

        /// <summary>
        /// starts the draw method for all drawable objects etc.
        /// </summary>
        public void Draw(GameTime gameTime, SpriteBatch spriteBatch)
        {
            // Draw the background layers for the level
            spriteBatch.Begin();
            // Parallax layers are drawn only in demo mode, in their own batch without the camera
            // transform, in index order, so Layer0 is furthest back.
            if (isDemo)
            {
                for (int i = 0; i <= EntityLayer; ++i) layers[i].Draw(spriteBatch, cameraPositionXAxis, cameraPositionYAxis);
            }
            spriteBatch.End();

            // The camera scrolls after the background layers are drawn, so the layers use last
            // frame's camera position. Everything drawn below uses this frame's.
            ScrollCamera(spriteBatch.GraphicsDevice.Viewport);
            // The negative translation maps the camera's world position to the top-left corner of
            // the screen. With the camera at (400, 0), a tile at world x 420 appears at screen x
            // 20.
            Matrix cameraTransform = Matrix.CreateTranslation(-cameraPositionXAxis, -cameraPositionYAxis, 0.0f);

            // Immediate mode draws each sprite as it is submitted, so the order of the groups
            // below is the layering, and later groups cover earlier ones. PointClamp samples
            // without filtering, so tile art keeps hard pixel edges.
            spriteBatch.Begin(SpriteSortMode.Immediate, BlendState.AlphaBlend, SamplerState.PointClamp, null, RasterizerState.CullNone, null, cameraTransform);

            // The background grid is drawn first so foreground tiles and every object cover it.
            DrawBgTiles(spriteBatch);
            DrawTiles(spriteBatch);

            //gems
            foreach (Gem gem in gems)
               gem.Draw(gameTime, spriteBatch);

            //travelators
            foreach (TravelatorLeft tile in travelatorLeftTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (TravelatorLeft tile in travelatorLeftEndLeftTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (TravelatorRight tile in travelatorRightTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (TravelatorRight tile in travelatorRightEndRightTiles)
                tile.Draw(gameTime, spriteBatch);

            //dissapearing tiles
            foreach (DissapearReverseTile tile in dissapearReverseTiles)
                tile.Draw(gameTime, spriteBatch);

            //movable tiles
            foreach (MovableTile tile in movableTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (MovableRightTile tile in movableRightTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (MovableVertical tile in movableVerticalTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (FallingTile tile in fallingTiles)
                tile.Draw(gameTime, spriteBatch);

            foreach (FallingTileLarge tile in fallingTilesLarge)
                tile.Draw(gameTime, spriteBatch);

            //buzzsaws
            foreach (Buzzsaw buzzsaw in buzzsaws)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (VerticalBuzzsaw buzzsaw in verticalBuzzsaws)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (VerticalBuzzsawDown buzzsaw in verticalBuzzsawsDown)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (HorizontalBuzzsaw buzzsaw in horizontalBuzzsaws)
                buzzsaw.Draw(gameTime, spriteBatch);

            //enemies
            foreach (Enemy enemy in enemies)
                enemy.Draw(gameTime,spriteBatch);

            //enemies reverse
            foreach (EnemyReverse enemyReverse in enemiesReverse)
                enemyReverse.Draw(gameTime, spriteBatch);

            //bouncing blocks
            foreach (BounceBlock tile in bouncingBlocks)
                tile.Draw(gameTime, spriteBatch);

            //bouncing blocks
            foreach (BounceBlock tile in bouncingHighBlocks)
                tile.Draw(gameTime, spriteBatch);

            //rotating cannons
            foreach (RotatingCannon tile in rotatingCannons)
                tile.Draw(gameTime, spriteBatch);

            //cannons
            foreach (CannonLeft tile in cannonLefts)
                tile.Draw(gameTime, spriteBatch);

            foreach (CannonUp tile in cannonUps)
                tile.Draw(gameTime, spriteBatch);

            foreach (CannonDown tile in cannonDowns)
                tile.Draw(gameTime, spriteBatch);

            foreach (CannonRight tile in cannonRights)
                tile.Draw(gameTime, spriteBatch);

            //dissapearing tiles

            foreach (DissapearTile tile in dissapearTiles)
                tile.Draw(gameTime, spriteBatch);

            //spike tiles

            foreach (Spike tile in spikes)
                tile.Draw(gameTime, spriteBatch);

            foreach (SpikeRoof tile in spikesRoof)
                tile.Draw(gameTime, spriteBatch);

            foreach (FallSpike tile in fallspikes)
                tile.Draw(gameTime, spriteBatch);

            foreach (FallSpikeLong tile in fallSpikeLongs)
                tile.Draw(gameTime, spriteBatch);

            foreach (FallSpikeMed tile in fallSpikeMeds)
                tile.Draw(gameTime, spriteBatch);

            foreach (RetractSpike tile in retractSpikes)
                tile.Draw(gameTime, spriteBatch);

            foreach (RetractSpikeReverse tile in retractSpikesReverse)
                tile.Draw(gameTime, spriteBatch);

            foreach (RetractSpikeDown tile in retractSpikesDown)
                tile.Draw(gameTime, spriteBatch);

            foreach (RetractSpikeReverseDown tile in retractSpikesReverseDown)
                tile.Draw(gameTime, spriteBatch);

            //lasers

            foreach (Laser tile in lasers)
                tile.Draw(gameTime, spriteBatch);

            foreach (LaserReverse tile in lasersReverse)
                tile.Draw(gameTime, spriteBatch);

            foreach (LaserVertical tile in lasersVertical)
                tile.Draw(gameTime, spriteBatch);

            foreach (LaserVerticalReverse tile in lasersVerticalReverse)
                tile.Draw(gameTime, spriteBatch);


            // The player is drawn after spikes, lasers and cannons but before the rotating and
            // advancing saws and the CCTV, so those appear over the player.
            if (!isDemo)
            {
               Player.Draw(gameTime, spriteBatch);
            }

            if (isDemo)
            {
                DemoPlayer.Draw(gameTime, spriteBatch);
            }

            //bigger buzzsaws
            foreach (RotatingBuzzsawLarge buzzsaw in rotatingBuzzsawsLarge)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (RotatingBuzzsawLargeReverse buzzsaw in rotatingBuzzsawsLargeReverse)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (RotatingBuzzsaw buzzsaw in rotatingBuzzsaws)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (RotatingBuzzsawReverse buzzsaw in rotatingBuzzsawsReverse)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (CCTV tile in cctvs)
                tile.Draw(gameTime, spriteBatch);

            foreach (AdvancingBuzzsaw buzzsaw in advancingBuzzsaws)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (AdvancingBuzzsawUp buzzsaw in advancingBuzzsawsUp)
                buzzsaw.Draw(gameTime, spriteBatch);

            foreach (AdvancingBuzzsawRight buzzsaw in advancingBuzzsawsRight)
                buzzsaw.Draw(gameTime, spriteBatch);

            if (!isDemo && !PressStartScreen.end)
            {
                // Only difficulty 1 and 2 draw a HUD; any other value shows none. The time pads
                // each part to two digits, so 65 s gives "TIME: 01:05". TimeSpan.Minutes is only
                // the minutes part, so after an hour the display starts again from 00.
                if (DifficultyScreen.difficulty == 1)
                {
                    //normal
                    
                    string timeString = "TIME: " + stageTime.Minutes.ToString("00") + ":" + stageTime.Seconds.ToString("00");

                    // HUD positions add the camera offset to cancel the camera transform, which
                    // keeps the HUD at one spot on the screen. With the camera at x 400, the panel
                    // lands at world x 855, which is screen x 455.
                    spriteBatch.Draw(hudInf, new Rectangle((int)cameraPositionXAxis + 455, (int)cameraPositionYAxis + 133, hud.Width, hud.Height), Color.White);
                    // The gem count shows the gems still uncollected, because collected gems are
                    // removed from the list.
                    DrawShadowedString(spriteBatch, hudFont, gems.Count.ToString(), new Vector2((int)cameraPositionXAxis + 786, (int)cameraPositionYAxis + 145), Color.Black);
                    DrawShadowedString(spriteBatch, hudFont, timeString, new Vector2((int)cameraPositionXAxis + 470, (int)cameraPositionYAxis + 145), Color.Black);
                }

                if (DifficultyScreen.difficulty == 2)
                {
                    //hardcore
                    string timeString = "TIME: " + stageTime.Minutes.ToString("00") + ":" + stageTime.Seconds.ToString("00");

                    spriteBatch.Draw(hud, new Rectangle((int)cameraPositionXAxis + 455, (int)cameraPositionYAxis + 133, hud.Width, hud.Height), Color.White);
                    DrawShadowedString(spriteBatch, hudFont, gems.Count.ToString(), new Vector2((int)cameraPositionXAxis + 786, (int)cameraPositionYAxis + 145), Color.Black);
                    // The lives count appears only on the difficulty 2 HUD, between the time and
                    // the gem count.
                    DrawShadowedString(spriteBatch, hudFont, lives.ToString(), new Vector2((int)cameraPositionXAxis + 690, (int)cameraPositionYAxis + 145), Color.Black);
                    DrawShadowedString(spriteBatch, hudFont, timeString, new Vector2((int)cameraPositionXAxis + 470, (int)cameraPositionYAxis + 145), Color.Black);
                }
            }

            spriteBatch.End();
        }

        /// <summary>
        /// Draws a string with a drop shadow
        /// </summary>
        /// <param name="spriteBatch"></param>
        /// <param name="font"></param>
        /// <param name="value"></param>
        /// <param name="position"></param>
        /// <param name="color"></param>
        private void DrawShadowedString(SpriteBatch spriteBatch, SpriteFont font, string value, Vector2 position, Color color)
        {
            // The shadow is drawn first, one pixel down and right, so the main text lands on top
            // of it.
            spriteBatch.DrawString(font, value, position + new Vector2(1.0f, 1.0f), Color.Black);
            spriteBatch.DrawString(font, value, position, color);
        }

        /// <summary>
        /// Instructs the camera to scroll alongside the player on various axis
        /// </summary>
        /// <param name="viewport"></param>
        private void ScrollCamera(Viewport viewport)
        {
            if (isDemo)
            {
                float desiredMarginX = viewport.Width * 0.35f;
                float left = cameraPositionXAxis + desiredMarginX;
                float right = cameraPositionXAxis + viewport.Width - desiredMarginX;

                // In demo mode, the vertical still zone is the middle 10% of the view, from 45% to
                // 55% down.
                float desiredMarginY = viewport.Height * 0.45f;
                float top = cameraPositionYAxis + desiredMarginY;
                float bottom = cameraPositionYAxis + viewport.Height - desiredMarginY;

                float movementX = 0.0f;
                float movementY = 0.0f;

                //x
                if (DemoPlayer.Position.X < left)
                    movementX = DemoPlayer.Position.X - left;
                else if (DemoPlayer.Position.X > right)
                    movementX = DemoPlayer.Position.X - right;

                //y
                if (DemoPlayer.Position.Y < top)
                    movementY = DemoPlayer.Position.Y - top;
                else if (DemoPlayer.Position.Y > bottom)
                    movementY = DemoPlayer.Position.Y - bottom;

                // These limits keep the view inside the level. The camera never goes left of or
                // above the origin, nor past the level's pixel size minus the view size. A
                // 100-tile level with 40-px tiles and a 1280-px view stops at x 2720.
                float maxCameraPositionX = Tile.Width * Width - viewport.Width;
                float maxCameraPositionY = Tile.Height * Height - viewport.Height;

                cameraPositionXAxis = MathHelper.Clamp(cameraPositionXAxis + movementX, 0.0f, maxCameraPositionX);
                cameraPositionYAxis = MathHelper.Clamp(cameraPositionYAxis + movementY, 0.0f, maxCameraPositionY);
            }

            if (!isDemo)
            {
                // Each horizontal margin is 45% of the view, which leaves a still zone of the
                // middle 10%. On a 1280-wide view, the camera stays still while the player is
                // between 576 and 704 pixels from its left edge.
                float desiredMarginX = viewport.Width * 0.45f;
                float left = cameraPositionXAxis + desiredMarginX;
                float right = cameraPositionXAxis + viewport.Width - desiredMarginX;

                // The margin is more than half the height, so top lies below bottom, and the
                // comparisons below are swapped to match. The camera stays still while the player
                // is between 40% and 60% down the view. On a 720-high view with the camera at 0,
                // top is 432 and bottom 288, so a player at y 500 moves the camera down 68.
                float desiredMarginY = viewport.Height * 0.6f;
                float top = cameraPositionYAxis + desiredMarginY;
                float bottom = cameraPositionYAxis + viewport.Height - desiredMarginY;

                float movementX = 0.0f;
                float movementY = 0.0f;

                //x
                if (Player.Position.X < left)
                    movementX = Player.Position.X - left;
                else if (Player.Position.X > right)
                    movementX = Player.Position.X - right;

                //y
                if (Player.Position.Y > top)
                    movementY = Player.Position.Y - top;
                else if (Player.Position.Y < bottom)
                    movementY = Player.Position.Y - bottom;

                // Same limits as in demo mode: from 0 up to the level's pixel size minus the view
                // size.
                float maxCameraPositionX = Tile.Width * Width - viewport.Width;
                float maxCameraPositionY = Tile.Height * Height - viewport.Height;

                cameraPositionXAxis = MathHelper.Clamp(cameraPositionXAxis + movementX, 0.0f, maxCameraPositionX);
                cameraPositionYAxis = MathHelper.Clamp(cameraPositionYAxis + movementY, 0.0f, maxCameraPositionY);
            }
        }

        /// <summary>
        /// Draw Tile Batch
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void DrawTiles(SpriteBatch spriteBatch)
        {
            //integer values using 40 as the resolution on the X axis
            int left = (int)Math.Floor(cameraPositionXAxis / Tile.Width);
            // Only the visible columns are drawn. left is the first column under the camera, and
            // right adds the whole columns that fit in the view, which also takes in the partly
            // visible column at the right edge. It is then clamped to the last column. With 40-px
            // tiles, the camera at 130 and a 1280-wide view, that gives left 3 and right 35. left
            // is never negative because the camera is clamped at 0. Rows are not culled, so every
            // row is drawn.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / Tile.Width;
            right = Math.Min(right, Width - 1);

            //integer values using 30 as the resolution and all related to the Y axis
            for (int y = 0; y < Height; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    Texture2D texture = tiles[x, y].Texture;
                    if (texture != null)
                    {
                        Vector2 position = new Vector2(x, y) * Tile.Size;

                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }

        /// <summary>
        /// Draw Tile Batch for Background
        /// </summary>
        /// <param name="spriteBatch"></param>
        private void DrawBgTiles(SpriteBatch spriteBatch)
        {
            //integer values using 40 as the resolution on the X axis for viewport
            int left = (int)Math.Floor(cameraPositionXAxis / Tile.Width);
            // The same culling is applied to the background grid, bounded by the foreground's
            // Width and Height.
            int right = left + spriteBatch.GraphicsDevice.Viewport.Width / Tile.Width;
            right = Math.Min(right, Width - 1);

            //integer values using 30 as the resolution and all related to the Y axis for viewport
            for (int y = 0; y < Height; ++y)
            {
                for (int x = left; x <= right; ++x)
                {
                    Texture2D texture = bgtiles[x, y].Texture;
                    if (texture != null)
                    {
                        Vector2 position = new Vector2(x, y) * Tile.Size;

                        spriteBatch.Draw(texture, position, Color.White);
                    }
                }
            }
        }

        //Bounce Constants Reached out for.
        private const int DEFAULT_BOUNCE_VELOCITY = -1500;
        /// <summary>
        /// Both constants go into velocity.Y for bounce blocks. High blocks launch 250 units harder
        /// than low ones.
        /// </summary>
        private const int HIGH_BOUNCE_VELOCITY = -1750;
    }
}
