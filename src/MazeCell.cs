/*
 * One square of the maze grid. It holds up to four edges indexed by direction and counts how many
 * have been set.
 */
using System.Collections.Generic;
using UnityEngine;

public class MazeCell : MonoBehaviour
{
    public IntVector2 coordinates;

    public MazeWall[] cellWalls = new MazeWall[Maze_Direction.Count];

    public MazeCellEdge[] edges = new MazeCellEdge[Maze_Direction.Count];

    public int initializedEdgeCount;

    public int UninitializedEdgeCount;

    public bool IsFullyInitialized
    {
        get
        {
            return initializedEdgeCount == Maze_Direction.Count;
        }
    }

    public MazeCellEdge GetEdge(Maze_Directions direction)
    {
        return edges[(int)direction];
    }

    public void SetEdge(Maze_Directions direction, MazeCellEdge edge)
    {
        edges[(int)direction] = edge;
        // The count rises on every call, even when the slot already held an edge, so
        // IsFullyInitialized reflects calls rather than distinct directions.
        initializedEdgeCount++; 
    }

    public void RemoveEdge(Maze_Directions direction)
    {
            edges[(int)direction] = null;
            initializedEdgeCount--;
            UninitializedEdgeCount++;
    }
    public Maze_Directions RandominitializedDirection
    {
        get
        {
            // Picks uniformly among directions whose edge is set; with only edges 1 and 3 present
            // it returns direction 1 or 3. At least one edge must be set, or indexing the empty
            // list throws.
            List<int> initializedDirections = new List<int>();
            for (int i = 0; i < edges.Length; i++)
            {
                if(edges[i] != null)
                {
                    initializedDirections.Add(i);
                }
            }
            int RandDirection = Random.Range(0,initializedDirections.Count);
            return (Maze_Directions)initializedDirections[RandDirection];
        }
    }
}
