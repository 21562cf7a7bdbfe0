using SFML.Graphics;
using SFML.System;

namespace MMP1_Norrevex
{
    internal class Map
    {
        private static Map? instance;
        public static Map Instance => instance ??= new Map();
        public int mapSizeTotal;
        public int mapSizeX;
        public int mapSizeY;

        public int[] mapLayer1 { get; private set; }
        public int[] walkableMisc { get; private set; }
        public int[] mapObstacles { get; private set; }
        public int[] drawAfterPlayerTiles { get; private set; }
        public List<Obstacle> obstacles { get; private set; } = new();
        public List<Maptile> maptiles { get; private set; } = new();
        public List<Maptile> drawAbovePlayerTilesList { get; private set; } = new();

        private Sprite tile = new();

        public const int TILESIZE = 16;
        private const int SHEET_TILING_X = 176;

        public void LoadMap(string mapKey, string filename)
        {
            tile = new Sprite(AssetManager.Textures[mapKey]);
            List<int[]> mapLayers = FileReader.ReadMapFile(filename, out mapSizeX, out mapSizeY);
            // Every layer must hold at least mapSizeX * mapSizeY entries, because GenerateMap
            // reads each one up to this count.
            mapSizeTotal = mapSizeX * mapSizeY;

            mapLayer1 = mapLayers[0];
            walkableMisc = mapLayers[1];
            mapObstacles = mapLayers[2];
            drawAfterPlayerTiles = mapLayers[3];

            GenerateMap();
        }

        private void GenerateMap()
        {
            for (int i = 0; i < mapSizeTotal; i++)
            {
                // this is where the Row & column index in sprite-sheet is calculated
                int sheetRow = (mapLayer1[i] - 1) / SHEET_TILING_X;
                // Tile ids count from 1 on a sheet 176 tiles wide, so id 176 is the last of row 0 and
                // id 180 gives row 1, column 3.
                int sheetColumn = (mapLayer1[i] - 1) % SHEET_TILING_X;
                Maptile tile = new Maptile(GenerateTileTextureRect(sheetRow, sheetColumn), GetTilePositionOnMap(i));
                maptiles.Add(tile);
            }
            // Extras are appended after all ground tiles, so they always follow them in maptiles.
            for (int i = 0; i < mapSizeTotal; i++)
            {
                // this is where the Row & column index in sprite-sheet is calculated
                if (walkableMisc[i] != 0)
                {
                    int sheetRow = (walkableMisc[i] - 1) / SHEET_TILING_X;
                    int sheetColumn = (walkableMisc[i] - 1) % SHEET_TILING_X;
                    Maptile tile = new Maptile(GenerateTileTextureRect(sheetRow, sheetColumn), GetTilePositionOnMap(i));
                    maptiles.Add(tile);
                }
            }
            for (int i = 0; i < mapSizeTotal; i++)
            {
                // this is where the Row & column index in sprite-sheet is calculated
                if (mapObstacles[i] != 0)
                {
                    int sheetRow = (mapObstacles[i] - 1) / SHEET_TILING_X;
                    int sheetColumn = (mapObstacles[i] - 1) % SHEET_TILING_X;
                    Obstacle obstacle = new Obstacle(GenerateTileTextureRect(sheetRow, sheetColumn), GetTilePositionOnMap(i));
                    obstacles.Add(obstacle);
                }
            }
            for (int i = 0; i < mapSizeTotal; i++)
            {
                // this is where the Row & column index in sprite-sheet is calculated
                if (drawAfterPlayerTiles[i] != 0)
                {
                    int sheetRow = (drawAfterPlayerTiles[i] - 1) / SHEET_TILING_X;
                    int sheetColumn = (drawAfterPlayerTiles[i] - 1) % SHEET_TILING_X;
                    Maptile tile = new Maptile(GenerateTileTextureRect(sheetRow, sheetColumn), GetTilePositionOnMap(i));
                    drawAbovePlayerTilesList.Add(tile);
                }
            }
        }


        private IntRect GenerateTileTextureRect(int sheetRow, int sheetColumn)
        {
            // IntRect takes left, top, width, height, so the column gives x and the row gives y.
            // Row 1, column 3 gives (48, 16, 16, 16).
            return new(sheetColumn * TILESIZE, sheetRow * TILESIZE, TILESIZE, TILESIZE);
        }

        private Vector2f GetTilePositionOnMap(int tileIndex)
        {
            // Indices run row by row. With mapSizeX 10, index 25 is column 5, row 2, so the tile
            // sits at (80, 32).
            return new((tileIndex % mapSizeX) * TILESIZE, (tileIndex / mapSizeX) * TILESIZE); // mod gives remainder, / gives tiles already fully filled left and upwards
        }
    }
}
