/*
 * Lookup tables and helpers for the four maze directions: grid step, opposite and facing rotation,
 * plus random picks. Each table is indexed by the direction's integer value, so its order must
 * follow Maze_Directions.
 */
using UnityEngine;

public static class Maze_Direction
{
    public const int Count = 4; //number of directions
    static IntVector2[] vectors =
    {
        new IntVector2(0, 1), // North = Forward
        new IntVector2(1, 0), // East = Right
        new IntVector2(0, -1), // South = Backward
        new IntVector2(-1, 0)  // West = Left
    };

    static Maze_Directions[] opposites =
    {
        Maze_Directions.South,
        Maze_Directions.West,
        Maze_Directions.North,
        Maze_Directions.East
    };

    static Quaternion[] rotations = {
        Quaternion.identity,     // North
        Quaternion.Euler(0f, 90f, 0f), // East
        Quaternion.Euler(0f, 180f, 0f),// South
        Quaternion.Euler(0f, 270f, 0f),// West
        Quaternion.Euler(0f, 0f, 0f)
    };

    public static IntVector2 ToIntVector2(this Maze_Directions direction)
    {
        return vectors[(int)direction];
    }
    public static Maze_Directions RandomValue {
        get
        {
            // Integer Random.Range excludes its upper bound, giving 0 to 3.
            return (Maze_Directions)Random.Range(0, Count);
        }
    }
    public static Maze_Directions GetRandomEdgeDirection(MazeCell cell)
    {
        int previousDirection = 5;
        // Makes up to three random picks, each different from the one just before, and returns the
        // first whose edge is set. If none of the three hits, North is returned whether or not it
        // has an edge. The start value 5 matches no direction, so the first pick is free.
        for (int i = 0; i < cell.edges.Length - 1; i++){
            int RandomDirection = Random.Range(0, Count);
            while (RandomDirection == previousDirection){ 
                RandomDirection = Random.Range(0, Count);
             }
            if (cell.edges[RandomDirection] != null)
            {
                return (Maze_Directions)RandomDirection;
            }
            previousDirection = RandomDirection;
        }
        return Maze_Directions.North;
    }


    public static Maze_Directions GetOpposite(this Maze_Directions direction)
    {
        return opposites[(int)direction];
    }

    public static Quaternion ToRotation(this Maze_Directions direction)
    {
        return rotations[(int)direction];
    }
}
