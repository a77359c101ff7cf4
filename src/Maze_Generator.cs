/*
 * Builds a grid of cell objects, each with its own walls, and carves a maze through it by growing
 * a list of visited cells from a start cell on the west edge. makeGrid creates every cell and
 * seeds the list. The Generate coroutine then repeats DoGenerationStep, which either extends from
 * the last visited cell into an unvisited neighbour or, on meeting a visited one, may knock
 * through to form a loop and re-appends an earlier cell that still has unvisited neighbours.
 * GenerateRooms places supply rooms separately, retrying random positions until each one fits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// CreateCell and CellWithNeighbourNotInActiveCells cast loop indices to these values, so wall
/// slots and neighbour checks follow this order.
/// </summary>
public enum Maze_Directions
{
    North,
    East,
    South,
    West,
}
public class Maze_Generator : MonoBehaviour
{


    public List<Room> Rooms = new List<Room>();

    /// <summary>
    /// Cells in the order they were reached. The last entry is the cell DoGenerationStep extends
    /// from, and a cell can appear more than once after a backtrack.
    /// </summary>
    public List<MazeCell> activeCells = new List<MazeCell>();
    public MazePassege passagePrefab;
    public MazeWall[] wallPrefab;
    public Room SupplyRoom;
    public IntVector2 size;
    public MazeCell cellPrefab;
    MazeCell[,] cells;

    public void makeGrid(IntVector2 size)
    {
        // The parameter hides the size field here: the array takes the argument's dimensions,
        // while CreateCell, ContainsCoordinates and BeginGeneration use the field, so the two must
        // match.
        cells = new MazeCell[size.x, size.z];
        for (int x = 0; x < size.x; x++)
        {
            for (int z = 0; z < size.z; z++)
            {
                cells[x, z] = CreateCell(new IntVector2(x, z));
                
            }
           
            
        }
        // Seeding happens here, so Generate needs makeGrid to have run first, since it reads
        // cells.
        BeginGeneration(activeCells);
    }
    public MazeCell GetCell(IntVector2 coordinates)
    {
        // There is no bounds check here; callers test ContainsCoordinates first.
        return cells[coordinates.x, coordinates.z];
    }
    public float generationStepDelay;
    public int DeadEnds;
    public int MinDeadEnds;
    /// <summary>
    /// LoopChance and LoopChanceMod set how often meeting a visited cell opens a loop; see
    /// MoveCell.
    /// </summary>
    public int LoopChance;
    public int LoopChanceMod;
    public IEnumerator Generate()
    {
        WaitForSeconds delay = new WaitForSeconds(generationStepDelay);

        // Each pass rescans the whole grid against activeCells, and the loop ends only when every
        // cell has been visited.
        while (!AllCellsInActiveCells(activeCells, cells))
        {
            yield return delay;
            DoGenerationStep(activeCells);
          
        }

    }
    private void BeginGeneration(List<MazeCell> activeCells)
    {
        // The start cell is column 0, middle row; with size.z 7 the integer division gives (0, 3).
        activeCells.Add(cells[0, size.z / 2]);
        // Opens the east wall of the last-column cell on the same middle row, giving an opening on
        // the far side of the grid.
        Destroywall(Maze_Directions.East, cells[size.x - 1, size.z / 2]);

    }
    private void DoGenerationStep(List<MazeCell> activeCells)
    {

        // Extending from the most recently added cell keeps the walk going depth first until it
        // backtracks.
        MazeCell currentCell = activeCells[activeCells.Count - 1];
        Maze_Directions direction = currentCell.RandominitializedDirection;

        
        IntVector2 coordinates = currentCell.coordinates + Maze_Direction.ToIntVector2(direction);
        // A direction that leaves the grid does nothing; the next step starts from the same cell.
        if (ContainsCoordinates(coordinates))
        {
            MoveCell(currentCell, direction, activeCells, coordinates);
        }
    }
    private void MoveCell(MazeCell currentCell ,Maze_Directions direction,List<MazeCell> activeCells,IntVector2 coordinates)
    {
        MazeCell neighbour = GetCell(coordinates);
        // An unvisited neighbour gets a passage and, once appended, becomes the current cell.
        if (!InActiveCells(neighbour,activeCells))
        {
            CreatePassage(currentCell, neighbour, direction);
            activeCells.Add(neighbour);
           
        }

        else
        {
            // Integer Random.Range excludes the upper bound, so loopchance runs from 0 to
            // LoopChance-1. With LoopChance 10 and LoopChanceMod 3 the test is loopchance < 6, so
            // 6 of the 10 values open a loop.
            int loopchance = Random.Range(0, LoopChance);
            if (loopchance<LoopChance-LoopChanceMod-1)
            {
                Destroywall(direction, currentCell);
                Destroywall(Maze_Direction.GetOpposite(direction), neighbour);
            }
            // This is the backtrack. It scans from the oldest visited cell and re-appends the
            // first one that still has an unvisited neighbour, making it current; if none is
            // found, nothing is added.
            for (int i = 0; i < activeCells.Count; i++)
            {
                if (CellWithNeighbourNotInActiveCells(activeCells, activeCells[i]) != null)
                {
                    activeCells.Add(CellWithNeighbourNotInActiveCells(activeCells, activeCells[i]));
                 
                    break;
                }
            }
             // Edges are removed on both sides whether or not the walls above were opened.
             currentCell.RemoveEdge(direction);
            neighbour.RemoveEdge(Maze_Direction.GetOpposite(direction));


        }


    }
    private bool InActiveCells(MazeCell neighbour, List<MazeCell> cells)
    {
        for (int i = 0; i < cells.Count; i++)
        {
            if (cells[i] == neighbour)
            {
                return true;
            }
        }
        return false;
    }
    private MazeCell CreateCell(IntVector2 coordinates)
    {
        MazeCell newcell = Instantiate(cellPrefab);
        cells[coordinates.x, coordinates.z] = newcell;
        newcell.coordinates = coordinates;
        newcell.name = "Maze Cell " + coordinates.x + ", " + coordinates.z;
        newcell.transform.parent = transform;
        // Centres the grid on the parent: with size.x 4, columns 0 to 3 land at -1.5, -0.5, 0.5
        // and 1.5.
        newcell.transform.localPosition = new Vector3(coordinates.x - size.x * 0.5f + 0.5f, 0f, coordinates.z - size.z * 0.5f + 0.5f);

        for (int i = 0; i < Maze_Direction.Count; i++)
        {
            newcell.cellWalls[i] = CreateWall(newcell, null, (Maze_Directions)i);
        }
        return newcell;

    }

    /// <summary>
    /// Returns the given cell itself, not the neighbour, when any in-grid neighbour is unvisited.
    /// It returns null when every neighbour is visited or off the grid.
    /// </summary>
    private MazeCell CellWithNeighbourNotInActiveCells(List<MazeCell> activeCells, MazeCell cell)
    {

        for (int i = 0; i < Maze_Direction.Count; i++)
        {
            IntVector2 coordinates = cell.coordinates + Maze_Direction.ToIntVector2((Maze_Directions)i);
            if (ContainsCoordinates(coordinates))
            {
                MazeCell neighbour = GetCell(coordinates);
                if (!InActiveCells(neighbour, activeCells))
                {
                    return cell;

                }
            }
        }
        return null;
    }
    public IntVector2 RandomCoordinates
    {
        get { return new IntVector2(Random.Range(0, size.x), Random.Range(0, size.z)); }
    }
    public bool ContainsCoordinates(IntVector2 coordinate)
    {
        return coordinate.x >= 0 && coordinate.x < size.x && coordinate.z >= 0 && coordinate.z < size.z;
    }
    private void CreatePassage(MazeCell cell, MazeCell otherCell, Maze_Directions direction)
    {
        // Destroys both facing walls: the cell's wall in the given direction and the neighbour's
        // wall in the opposite one.
        Destroywall(direction, cell);
        Destroywall(Maze_Direction.GetOpposite(direction), otherCell);
        cell.RemoveEdge(direction);
        otherCell.RemoveEdge(Maze_Direction.GetOpposite(direction));
        
    }
    private MazeWall CreateWall(MazeCell cell, MazeCell otherCell, Maze_Directions direction)
    {
        // Picks a random prefab variant, so wallPrefab must not be empty.
        MazeWall wall = Instantiate(wallPrefab[Random.Range(0, wallPrefab.Length)]);
        wall.Initialize(cell, otherCell, direction);
        if (otherCell != null)
        {
            wall = Instantiate(wallPrefab[Random.Range(0, wallPrefab.Length)]);
            wall.Initialize(cell, otherCell, direction);
           
        }
        return wall;
    }
    private void Destroywall(Maze_Directions direction, MazeCell cell)
    {
        
        for (int i = 0; i < Maze_Direction.Count; i++)
        {
            // Matches on each wall's stored direction rather than its slot, destroying every wall
            // of the cell that faces that way.
            if (cell.cellWalls[i].direction == direction)
            {
                cell.cellWalls[i].Destroy();

            }
        }
    }
    private bool AllCellsInActiveCells(List<MazeCell> activeCells,MazeCell[,] cells)
    {
        // Counts down from the total number of cells. The break makes each grid cell count once
        // even when activeCells holds it several times, so duplicates cannot end generation early.
        int cellsNotActive = cells.Length;
        int ubRow = cells.GetUpperBound(0);
        int ubCol = cells.GetUpperBound(1);
        for (int i = cells.GetLowerBound(0); i <= ubRow; i++)
        {
            for (int j = cells.GetLowerBound(1); j <= ubCol; j++)
            {
                MazeCell curCell = cells[i, j];
                for (int k = 0; k < activeCells.Count; k++)
                {
                    if (curCell == activeCells[k])
                    {
                        cellsNotActive -= 1;
                        break;
                    }

                }

            }
            
        }
        if(cellsNotActive == 0)
        {
            return true;
        }
        else
        {
            return false;
        }

    }

    public void GenerateRooms(int RoomNum)
    {
        for (int i = 0; i < RoomNum; i++)
        {
            SpawnSupplyRooms();
        }
       
    }
    private void SpawnSupplyRooms()
    {
        IntVector2 pos = new IntVector2(0,0);
        bool posIsValid = false;
        // Retries with a new random position, with no attempt limit, until a room fits the grid
        // and shares no cell position with another room.
        while (!posIsValid)
        {
            pos = IntVector2.RandomIntVector2(new IntVector2(0, 0), size);
            Room room = CreateSupplyRoom(pos);
            posIsValid = true;
           // The candidate is already in Rooms, so a rejected one is taken out of the list before
           // its object is destroyed.
           if (!RoomInCoords(SupplyRoom.size, pos) || !RoomNotOverlapping(pos,room))
            {
                Rooms.Remove(room);
                Destroy(room.gameObject);
                posIsValid = false;
            }
           
        }


    }
    private Room CreateSupplyRoom(IntVector2 coordinates)
    {
        Room supplyRoom = Instantiate(SupplyRoom);
        // The room is added before it is validated, so RoomNotOverlapping has to skip it by
        // reference.
        Rooms.Add(supplyRoom);
        supplyRoom.coordinates = coordinates;
        supplyRoom.name = "Maze Cell " + coordinates.x + ", " + coordinates.z;
        supplyRoom.transform.parent = transform;
        supplyRoom.transform.localPosition = new Vector3(coordinates.x - size.x * 0.5f + 0.5f, 0f, coordinates.z - size.z * 0.5f + 0.5f);
        return supplyRoom;
    }
    private bool RoomInCoords(IntVector2 RoomSize,IntVector2 Coords)
    {
        // The room's far corner, its position plus the SupplyRoom size, is compared with the grid
        // size.
        if(IntVector2.LessThanOrEqualTo(RoomSize+Coords,size))
        {
            return true;
        }
        
        return false;
    }
    private bool RoomNotOverlapping(IntVector2 Position, Room curRoom)
    {
        // Compares the world position of every cell in the candidate with every cell of every
        // other room. Unity's Vector3 == treats positions within a tiny distance as equal.
        foreach (var cell in curRoom.Cells)
        {
            foreach(Room otherRoom in Rooms)
            {
                if (otherRoom == curRoom)
                    continue;
                foreach(var otherCell in otherRoom.Cells)
                {
                    if (cell.transform.position == otherCell.transform.position)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
    private bool CheckPos(IntVector2 Position)
    {
        Vector3 position = new Vector3(Position.x, 0.5f, Position.z);
        foreach (Room room in Rooms)
        {
            foreach (RoomCell cell in room.Cells)
            {
                if (position != cell.transform.position)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
