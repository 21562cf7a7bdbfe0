using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace MMP1_Norrevex
{
    internal static class FileReader
    {
        /// <summary>
        /// Reads the specified file and returns the map data in a list of int arrays.
        /// The list contains 4 arrays, each representing an individual map layer.
        /// Each array contains the id for each individual tile depending on their position in the map (left to right and line by line) ,positions start at 0.
        /// Once there are no IO-Exceptions, width and height are the width and the height of the map.
        /// </summary>
        /// <param name="filename">The name of the file to be read.</param>
        /// <param name="mapSizeX">The size of the map in the horizontal direction, measured in grid cells.</param>
        /// <param name="mapSizeY">The size of the map in the vertical direction, measured in grid cells.</param>
        /// <returns>A List of arrays of grid cells, where each cell defines a tile in the game map.</returns>       
        public static List<int[]> ReadMapFile(string filename, out int mapSizeX, out int mapSizeY)
        {
            mapSizeX = 0; mapSizeY = 0;
            List<int[]> layerList = new List<int[]>();
            try
            {
                // Only FileNotFoundException and IOException are caught; a JSON parse error or a
                // missing member escapes to the caller. On a caught error the list is returned
                // empty and both sizes stay 0.
                using (StreamReader r = new(filename))
                {
                    string json = r.ReadToEnd();
                    // The result is dynamic, so width, height and layers are looked up by name
                    // only at run time.
                    dynamic map = JsonConvert.DeserializeObject(json);
                    mapSizeX = map.width;
                    mapSizeY = map.height;

                    // Tiles are stored row by row, so a 20x15 map gives 300 entries per layer and
                    // tile (x, y) sits at y * 20 + x.
                    int arraySize = mapSizeX * mapSizeY;

                    int[] mapArray0 = new int[arraySize];
                    int[] mapArray1 = new int[arraySize];
                    int[] mapArray2 = new int[arraySize];
                    int[] mapArray3 = new int[arraySize];
                    // Exactly four layers are read, each needing at least width * height entries;
                    // fewer entries or fewer layers make the indexing throw, and any extra are
                    // ignored.
                    for (int i = 0; i < arraySize; i++)
                    {
                        mapArray0[i] = (int)map.layers[0].data[i];
                        mapArray1[i] = (int)map.layers[1].data[i];
                        mapArray2[i] = (int)map.layers[2].data[i];
                        mapArray3[i] = (int)map.layers[3].data[i];
                    }
                    layerList.Add(mapArray0);
                    layerList.Add(mapArray1);
                    layerList.Add(mapArray2);
                    layerList.Add(mapArray3);
                }
            }
            catch (FileNotFoundException)
            {
                Console.WriteLine("No matching file found");
            }
            catch (IOException)
            {
                Console.WriteLine("Error reading file");
            }

            return layerList;
        }

        public static int ReadFile(string filename)
        {
            int fileContent = 0;
            try
            {

                using (StreamReader r = new(filename))
                {
                    // TryParse leaves fileContent at 0 when the first line is empty, missing or
                    // not a whole number, so a bad file reads the same as a score of 0.
                    Int32.TryParse(r.ReadLine(), out fileContent);
                }
            }
            catch (FileNotFoundException)
            {
                Console.WriteLine("No matching file found");
            }
            catch (IOException)
            {
                Console.WriteLine("Error reading file");
            }
            return fileContent;
        }

        public static void UpdateFile(int fileContent, string filename)
        {
            try
            {
                // StreamWriter creates the file if it is missing and overwrites any existing
                // content with the single number.
                using (StreamWriter w = new(filename))
                {
                    w.WriteLine(fileContent);
                }
            }
            catch (FileNotFoundException)
            {
                Console.WriteLine("No matching file found");
            }
            catch (IOException)
            {
                Console.WriteLine("Error reading file");
            }
        }
    }
}
