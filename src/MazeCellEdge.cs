/*
 * Base for the edge between two cells. Initialize records both cells and the direction, and
 * registers the edge in the first cell only. It then parents the edge to that cell at zero offset,
 * turned by the direction's rotation.
 */
using UnityEngine;

public abstract class MazeCellEdge : MonoBehaviour
{
    public MazeCell cell, otherCell;

    public Maze_Directions direction;

    public void Initialize (MazeCell cell, MazeCell otherCell, Maze_Directions direction)
    {
        this.cell = cell;
        this.otherCell = otherCell;
        this.direction = direction;

        cell.SetEdge(direction, this);

        this.transform.parent = cell.transform;
        this.transform.localPosition = Vector3.zero;
        this.transform.localRotation = direction.ToRotation();
    }
}
