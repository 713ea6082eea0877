using System;
using System.Collections.Generic;
using ANMiniJSON;
using UnityEngine;

namespace SolneDex.Bubble
{
    /// <summary>
    /// One level as the play scene builds it: the game mode and its target, the shots in the queue, the
    /// colours in play, the special shots loaded first and the start bubbles. Read from
    /// Resources/Levels/level{n}. Its "rows" are rows of cells from the top (the roof) down, cells
    /// apart by spaces, odd rows half a cell to the right: "." is empty (also the body cells of a
    /// bubble of several cells), a colour letter (R, B, Y, G, P) is a regular bubble, otherwise a
    /// BubbleType name with an optional ":colour letter"; "+Ice" or "+Cloud" adds that cover. "diamonds" (optional) lists
    /// the cells, as "row col", that hide a diamond.
    /// </summary>
    public class LevelDefinition
    {
        public enum GameMode
        {
            /// <summary>
            /// Clear the bubbles.
            /// </summary>
            NORMAL,
            /// <summary>
            /// Drop the animals and ghosts.
            /// </summary>
            RESCUE,
            /// <summary>
            /// Collect diamonds.
            /// </summary>
            COLLECTION,
            /// <summary>
            /// The bubbles sit on a turning wheel; clear them.
            /// </summary>
            WHEEL,
        }

        public class Cell
        {
            public int row;
            public int col;
            public BubbleType.Type type;
            public BubbleColor.Color color;
            public string attr;
        }

        public GameMode mode;
        /// <summary>
        /// The level's stage (episode map), 1-based, as the level manager counts it.
        /// </summary>
        public int episodeIndex;
        /// <summary>
        /// The shots the player has.
        /// </summary>
        public int queue;
        /// <summary>
        /// The animals to drop (RESCUE) or diamonds to collect (COLLECTION); 0 in the other modes.
        /// </summary>
        public int target;
        public int plotDialogId;
        public int tutorialDialogId;
        public List<BubbleColor.Color> colors = new List<BubbleColor.Color>();
        public List<Cell> cells = new List<Cell>();
        /// <summary>
        /// The cells with a diamond behind their bubble (COLLECTION), from "diamonds": ["row col", ...].
        /// </summary>
        public List<Cell> diamonds = new List<Cell>();

        /// <summary>
        /// A new definition of the level each time (the map and the play scene change it in place), or
        /// null when the level has no file.
        /// </summary>
        public static LevelDefinition Load(int level)
        {
            TextAsset asset = Resources.Load<TextAsset>("Levels/level" + level);
            if (asset == null)
                return null;

            var data = (Dictionary<string, object>)Json.Deserialize(asset.text);
            var def = new LevelDefinition();
            def.mode = (GameMode)Enum.Parse(typeof(GameMode), (string)data["mode"]);
            def.episodeIndex = LevelManagerService.Instance.getMapIndexByLevelName(level);
            def.queue = Convert.ToInt32(data["queue"]);
            def.target = Convert.ToInt32(data["target"]);
            def.plotDialogId = Convert.ToInt32(data["plotDialogId"]);
            def.tutorialDialogId = Convert.ToInt32(data["tutorialDialogId"]);
            foreach (string color in (List<object>)data["colors"])
                def.colors.Add((BubbleColor.Color)Enum.Parse(typeof(BubbleColor.Color), color));

            var rows = (List<object>)data["rows"];
            for (int row = 0; row < rows.Count; row++)
            {
                string[] tokens = ((string)rows[row]).Split(' ', StringSplitOptions.RemoveEmptyEntries);
                for (int col = 0; col < tokens.Length; col++)
                {
                    if (tokens[col] != ".")
                        def.cells.Add(ParseCell(row, col, tokens[col]));
                }
            }
            if (data.ContainsKey("diamonds"))
            {
                foreach (string cell in (List<object>)data["diamonds"])
                {
                    string[] rowCol = cell.Split(' ');
                    def.diamonds.Add(new Cell { row = int.Parse(rowCol[0]), col = int.Parse(rowCol[1]) });
                }
            }
            return def;
        }

        private static Cell ParseCell(int row, int col, string token)
        {
            var cell = new Cell { row = row, col = col, type = BubbleType.Type.RegularBubble };
            string[] cover = token.Split('+');
            cell.attr = cover.Length > 1 ? cover[1] : "";
            string[] parts = cover[0].Split(':');
            if (parts[0].Length == 1)
            {
                cell.color = LetterToColor(parts[0][0]);
            }
            else
            {
                cell.type = BubbleType.NameToType(parts[0]);
                if (parts.Length > 1)
                    cell.color = LetterToColor(parts[1][0]);
            }
            return cell;
        }

        private static BubbleColor.Color LetterToColor(char letter)
        {
            for (BubbleColor.Color color = BubbleColor.Color.Start; color < BubbleColor.Color.End; color++)
            {
                if (BubbleColor.colorToName(color)[0] == letter)
                    return color;
            }
            return BubbleColor.Color.None;
        }
    }
}
