/*
 * Builds a block structure from a 10 by 6 occupancy grid and scores how much it moves. Each filled
 * cell (i, j) becomes a block at x = j, y = i. The BuildingMatrixBinary path first merges runs of
 * cells into 1x3, 1x2, 3x1 and 2x1 pieces, while the BuildingMatrix path places single blocks
 * only. Every frame, Evaluate adds the squared velocity of each created block to result, and
 * IsReady turns true after five seconds. A GenerateBuilding overload must run before GetResult,
 * which reads the layout kept in bMat.
 */
using System.Collections.Generic;
using UnityEngine;

public class BuildingGenerator : MonoBehaviour {

    public GameObject block1x1;
    public GameObject block1x2;
    public GameObject block1x3;
    public GameObject block2x1;
    public GameObject block3x1;

    /// <summary>
    /// Seconds counted up until TIME_EVALUATE_SEC is reached.
    /// </summary>
    private float time = 0;
    private bool ready = false;
    /// <summary>
    /// A running sum over every frame that is never reset, so it grows with both frame count and
    /// block motion, including after ready is set.
    /// </summary>
    private float result = 0;

    /// <summary>
    /// Set only by the BuildingMatrix overload.
    /// </summary>
    BuildingMatrix mat;
    /// <summary>
    /// Unchanged copy of the built layout, read by GetResult, because the working grid is cleared
    /// while blocks are placed.
    /// </summary>
    BuildingMatrixBinary bMat;

    /// <summary>
    /// Every placed block, read by Evaluate. Each prefab must carry a Rigidbody2D for Evaluate's
    /// GetComponent call.
    /// </summary>
    List<GameObject> objsCreated = new List<GameObject>();

    /// <summary>
    /// Seconds of simulation before IsReady reports true.
    /// </summary>
    float TIME_EVALUATE_SEC = 5;


    void Start() {
    }
	
	// Update is called once per frame
	void Update () {
        Evaluate();
        // Once set, ready stays true, and Evaluate keeps running every frame regardless.
        if(time >= TIME_EVALUATE_SEC)
        {
            ready = true;          
        }
        else
        {
            time += Time.deltaTime;
        }
    }

    void Evaluate()
    {
        for (int i = 0; i < objsCreated.Count; i++)
        {
            // Destroyed blocks compare equal to null and are skipped.
            if(objsCreated[i] != null)
            {
                result += objsCreated[i].GetComponent<Rigidbody2D>().velocity.sqrMagnitude;
            }
        }       
    }

    public bool IsReady()
    {
        return ready;
    }

    public float GetResult()
    {
        if(mat != null)
        {
            // Motion is scaled by the number of sparse rows and columns plus one: result 2.0 with
            // 3 sparse lines gives 8.0. Both builds keep the layout they built in bMat.
            return result * (bMat.GetEmptyRowsAndCols() + 1);
        }
        else
        {
            return result * (bMat.GetEmptyRowsAndCols() + 1);
        }       
    }

    public void GenerateBuilding(BuildingMatrix mat)
    {
        this.mat = mat;
        // GetBooleanMatrix draws a new random layout on every call, so the one built is kept, as a
        // copy: GenerateSingleSpots clears its cells.
        bool[,] bMat = mat.GetBooleanMatrix();
        // The empty 60-cell vector only sizes the object; the next line replaces its grid with the
        // clone.
        this.bMat = new BuildingMatrixBinary(new bool[60], 10, 6);
        this.bMat.mat = (bool[,])bMat.Clone();
        GenerateSingleSpots(bMat);      
    }

    public void GenerateBuilding(BuildingMatrixBinary mat)
    {
        // A copy is kept: the build below clears mat.mat in place.
        this.bMat = new BuildingMatrixBinary(mat.GetVector(), 10, 6);
        // Row i is merged first, then columns starting at row i. Merged cells are cleared, so
        // later passes and GenerateSingleSpots skip them.
        for (int i = 0; i < 10; i++)
        {
            GenerateRows(mat.mat, i);
            GenerateCols(mat.mat, i);
        }

        // Every cell the merging passes left filled becomes a 1x1 block.
        GenerateSingleSpots(mat.mat);
    }

    void GenerateSingleSpots(bool[,] bMat)
    {
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 6; j++)
            {
                // Each remaining cell is placed at x = j, y = i and then cleared, so a second call
                // on the same grid places nothing.
                if (bMat[i, j])
                {
                    var obj = Instantiate(block1x1);
                    obj.transform.SetParent(transform);
                    obj.transform.position = new Vector3(j, i, 0);
                    bMat[i, j] = false;
                    objsCreated.Add(obj);
                }
            }
        }
    }

    void GenerateRows(bool[,] bMat, int i)
    {
        for (int j = 0; j < 6; j++)
        {
            
            // The three-wide piece is tried before the two-wide one, and merged cells are cleared,
            // so later j values skip them. Example: with cells 0 to 4 filled, j = 0 places a 1x3
            // at x = 1 and j = 3 places a 1x2 at x = 3.5, leaving no single cell.
            if(j+2 < 6 && bMat[i,j] && bMat[i,j+1] && bMat[i,j+2])
            {
                var obj = Instantiate(block1x3);
                obj.transform.SetParent(transform);
                // A multi-cell piece sits at the centre of the cells it covers.
                obj.transform.position = new Vector3(j + 1, i, 0);
                bMat[i, j] = false;
                bMat[i, j + 1] = false;
                bMat[i, j + 2] = false;
                objsCreated.Add(obj);
            }
            else if (j + 1 < 6 && bMat[i,j] && bMat[i,j + 1])
            {
                var obj = Instantiate(block1x2);
                obj.transform.SetParent(transform);
                obj.transform.position = new Vector3(j+0.5f, i, 0);
                bMat[i, j] = false;
                bMat[i, j + 1] = false;
                objsCreated.Add(obj);
            }            

        }
        
    }

    void GenerateCols(bool[,] bMat, int i)
    {       
        for (int j = 0; j < 6; j++)
        {
            // Reads rows i+1 and i+2, which have not yet had their own row pass, so a vertical
            // piece can claim cells that would otherwise join a horizontal one. The bounds checks
            // keep reads inside the ten rows, so row 9 starts no vertical piece.
            if (i+2 < 10 && bMat[i, j] && bMat[i+1, j] && bMat[i+2, j])
            {
                var obj = Instantiate(block3x1);
                obj.transform.SetParent(transform);
                obj.transform.position = new Vector3(j, i + 1, 0);
                bMat[i, j] = false;
                bMat[i + 1, j] = false;
                bMat[i + 2, j] = false;
                objsCreated.Add(obj);
            }
            else if (i+1 < 10 && bMat[i,j] && bMat[i+1, j])
            {
                var obj = Instantiate(block2x1);
                obj.transform.SetParent(transform);
                // Centred between rows i and i+1.
                obj.transform.position = new Vector3(j, i + 0.5f, 0);
                bMat[i, j] = false;
                bMat[i + 1, j] = false;
                objsCreated.Add(obj);
            }           
        }
    }
}
