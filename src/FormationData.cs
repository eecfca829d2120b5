using System;

/// <summary>
/// Formations on the tactics grid of 7 columns by 9 rows. A formation lists 11 cells as
/// {column, row}, slot 0 the keeper; row 0 is the keeper's line and column 0 the right flank.
/// Position bits: 0 GK, then three per line (right, centre, left) for D, DM, M, AM and F,
/// so bit 1 is DR, 2 DC, 3 DL ... 15 FL.
/// </summary>
public static class FormationData
{
    private const int NUM_COLS = 7;
    private const int NUM_ROWS = 9;
    private const int NUM_POSITIONS = 16;

    public static int[][][] g_formations = new int[][][]
    {
        // 4-4-2
        new int[][] { new int[] {3,0}, new int[] {0,1}, new int[] {2,1}, new int[] {4,1}, new int[] {6,1},
                      new int[] {0,4}, new int[] {2,4}, new int[] {4,4}, new int[] {6,4}, new int[] {2,7}, new int[] {4,7} },
        // 4-3-3
        new int[][] { new int[] {3,0}, new int[] {0,1}, new int[] {2,1}, new int[] {4,1}, new int[] {6,1},
                      new int[] {1,4}, new int[] {3,4}, new int[] {5,4}, new int[] {0,7}, new int[] {3,7}, new int[] {6,7} },
        // 4-5-1
        new int[][] { new int[] {3,0}, new int[] {0,1}, new int[] {2,1}, new int[] {4,1}, new int[] {6,1},
                      new int[] {0,4}, new int[] {2,4}, new int[] {3,4}, new int[] {4,4}, new int[] {6,4}, new int[] {3,7} },
        // 3-5-2
        new int[][] { new int[] {3,0}, new int[] {1,1}, new int[] {3,1}, new int[] {5,1},
                      new int[] {0,4}, new int[] {2,4}, new int[] {3,4}, new int[] {4,4}, new int[] {6,4}, new int[] {2,7}, new int[] {4,7} },
        // 5-3-2
        new int[][] { new int[] {3,0}, new int[] {0,2}, new int[] {2,1}, new int[] {3,1}, new int[] {4,1}, new int[] {6,2},
                      new int[] {1,4}, new int[] {3,4}, new int[] {5,4}, new int[] {2,7}, new int[] {4,7} },
        // 4-2-3-1
        new int[][] { new int[] {3,0}, new int[] {0,1}, new int[] {2,1}, new int[] {4,1}, new int[] {6,1},
                      new int[] {2,3}, new int[] {4,3}, new int[] {0,6}, new int[] {3,6}, new int[] {6,6}, new int[] {3,8} },
    };

    private static readonly string[] formationNames = { "4-4-2", "4-3-3", "4-5-1", "3-5-2", "5-3-2", "4-2-3-1" };

    /// <summary>
    /// Position bits that fit each grid cell exactly, as [row, column].
    /// </summary>
    public static int[,] g_black_gridpos = new int[NUM_ROWS, NUM_COLS];

    /// <summary>
    /// How far each cell [row, column] is from position bit p, as [p, row, column]: 0 when the
    /// position fits the cell, 10 per line or flank away, 50 between keeper and outfield.
    /// </summary>
    public static int[,,] Grid_outtapos_multi = new int[NUM_POSITIONS, NUM_ROWS, NUM_COLS];

    // line of each row: 0 keeper, 1 D, 2 DM, 3 M, 4 AM, 5 F
    private static readonly int[] rowLine = { 0, 1, 1, 2, 3, 3, 4, 5, 5 };
    // flank of each column: 0 right, 1 centre, 2 left
    private static readonly int[] colSide = { 0, 1, 1, 1, 1, 1, 2 };

    public static string GetName(int formationId)
    {
        if (formationId < 0 || formationId >= formationNames.Length)
            return string.Empty;
        return formationNames[formationId];
    }

    public static void MakeGridPos()
    {
        for (int row = 0; row < NUM_ROWS; row++)
        {
            for (int col = 0; col < NUM_COLS; col++)
            {
                int cellPos = GetPositionBit(rowLine[row], colSide[col]);
                g_black_gridpos[row, col] = 1 << cellPos;

                for (int p = 0; p < NUM_POSITIONS; p++)
                {
                    Grid_outtapos_multi[p, row, col] = GetDistance(p, rowLine[row], colSide[col]);
                }
            }
        }
    }

    private static int GetPositionBit(int line, int side)
    {
        return line == 0 ? 0 : 1 + (line - 1) * 3 + side;
    }

    private static int GetDistance(int positionBit, int line, int side)
    {
        if (positionBit == 0 || line == 0)
            return (positionBit == 0 && line == 0) ? 0 : 50;

        int posLine = (positionBit - 1) / 3 + 1;
        int posSide = (positionBit - 1) % 3;
        return 10 * Math.Abs(posLine - line) + 10 * Math.Abs(posSide - side);
    }
}
