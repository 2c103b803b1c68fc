/// <summary>
/// Holds an n by m grid of per-cell fill chances and turns it into bool layouts. The chances are
/// either random values from Rand between 0.05 and 0.95 or taken from a row-major vector.
/// GetBooleanMatrix draws a new random layout on every call. GetSymetry and GetEmptyRowsAndCols
/// each draw their own layout, so two queries can describe different layouts. GetVector and the
/// vector constructor use the same index j + i * m, so they round-trip the chances.
/// </summary>
public class BuildingMatrix{
    public float[,] mat;
    int n;
    int m;

    public BuildingMatrix(int n, int m)
    {
        mat = new float[n,m];
        this.n = n;
        this.m = m;

        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                mat[i, j] = Rand.GetInstance().GetFloat(0.05f, 0.95f);
            }
        }
    }
    public BuildingMatrix(float[] vec, int n, int m)
    {
        mat = new float[n, m];
        this.n = n;
        this.m = m;

        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                // vec needs at least n*m entries. For m = 6, cell (2, 3) reads index 15.
                mat[i, j] = vec[j+i*m];              
            }
        }
    }

    public int GetSymetry()
    {
        int symetryRows = 0;
        bool[,] bMat = GetBooleanMatrix();
        for (int i = 0; i < n; i++)
        {
            int eqBlocks = 0;
            for (int j = 0; j < m; j++)
            {
                // A row counts when every cell matches its mirror cell, filled or empty.
                if(bMat[i,j] == bMat[i,m-1-j])
                {
                    eqBlocks = eqBlocks + 1;
                }
            }
            if(eqBlocks == m)
            {
                symetryRows++;
            }
        }
        return symetryRows;
    }

    public int GetEmptyRowsAndCols()
    {
        // Counts the rows, then the columns, that hold at most one filled cell. For 10 by 6 the
        // count ranges from 0 to 16.
        int validation = 0;
        bool[,] bMat = GetBooleanMatrix();
        //Filas
        for (int i = 0; i < n; i++)
        {
            int nBlocks = 0;
            for (int j = 0; j < m; j++)
            {
                if (bMat[i,j])
                {
                    nBlocks++;
                }
                // Two filled cells already rule the line out, so the scan stops early.
                if(nBlocks > 1)
                {
                    break;
                }
            }
            if (nBlocks <= 1)
            {
                validation++;
            }
        }
        //Columnas
        for (int j = 0; j < m; j++)
        {
            int nBlocks = 0;

            for (int i = 0; i < n; i++)
            {
                if (bMat[i,j])
                {
                    nBlocks++;
                }
                if (nBlocks > 1)
                {
                    break;
                }
            }
            if (nBlocks <= 1)
            {
                validation++;
            }
        }
        return validation;
    }

    public float[] GetVector()
    {
        float[] vec = new float[n*m];
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                vec[j + i * m] = mat[i,j];
            }
        }
        return vec;
    }
    public bool[,] GetBooleanMatrix()
    {
        bool[,] constructBMat = new bool[n, m];
        int nBlocks = 0;

        // Passes repeat over the grid. Each still-empty cell fills with chance mat[i, j] and then
        // stays filled, so the count only grows. The count rises by at most one and is checked
        // after every sample, so it stops at its first value inside the band, which is 36 to 39
        // for 60 cells. The inner break leaves only the j loop, hence the second check for the i
        // loop.
        do
        {
            for (int i = 0; i < n; i++)
            {
                for (int j = 0; j < m; j++)
                {
                    if (!constructBMat[i, j])
                    {
                        constructBMat[i, j] = Rand.GetInstance().getFloat() <= mat[i, j];
                        if (constructBMat[i, j])
                        {
                            nBlocks++;
                        }
                        if (IsTimeToStop(nBlocks))
                        {
                            break;
                        }
                    }
                }
                if (IsTimeToStop(nBlocks))
                {
                    break;
                }
            }
        } while (!IsTimeToStop(nBlocks));

        return constructBMat;
    }

    /// <summary>
    /// True when the filled count lies between 60 and 65 percent of the cell count, both bounds
    /// included.
    /// </summary>
    bool IsTimeToStop(int nBlocks)
    {
        float minPrec = 0.6f;
        float maxPrec = 0.65f;

        int cellCount = n * m;

        return cellCount * minPrec <= nBlocks && cellCount * maxPrec >= nBlocks;
    }
}
