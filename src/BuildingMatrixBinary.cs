/// <summary>
/// Wraps a fixed n by m bool layout, filled from a row-major vector, with the same symmetry and
/// sparse-line queries as BuildingMatrix. The queries read the public mat directly, so repeated
/// calls give the same answer until a caller changes mat. BuildingGenerator clears cells in mat
/// while it places blocks.
/// </summary>
public class BuildingMatrixBinary
{
    public bool[,] mat;
    int n;
    int m;

    public BuildingMatrixBinary(bool[] vec, int n, int m)
    {
        mat = new bool[n, m];
        this.n = n;
        this.m = m;

        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                // vec must hold at least n*m entries, with row i, column j read from index j + i *
                // m.
                mat[i, j] = vec[j + i * m];
            }
        }
    }

    public int GetSymetry()
    {
        int symetryRows = 0;

        for (int i = 0; i < n; i++)
        {
            int eqBlocks = 0;
            for (int j = 0; j < m; j++)
            {
                // A row counts only if all m mirror checks pass; when m is odd, the middle cell is
                // compared with itself. Example: T F T T F T counts, while T T F F F T does not.
                if (mat[i, j] == mat[i, m-1-j])
                {
                    eqBlocks = eqBlocks + 1;
                }
            }
            if (eqBlocks == m)
            {
                symetryRows++;
            }
        }
        return symetryRows;
    }

    /// <summary>
    /// Each row or column with zero or one filled cell adds one, and the scan of a line stops once
    /// it finds two.
    /// </summary>
    public int GetEmptyRowsAndCols()
    {
        int validation = 0;

        //Filas
        for (int i = 0; i < n; i++)
        {
            int nBlocks = 0;
            for (int j = 0; j < m; j++)
            {
                if (mat[i, j])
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
        //Columnas
        for (int j = 0; j < m; j++)
        {
            int nBlocks = 0;

            for (int i = 0; i < n; i++)
            {
                if (mat[i, j])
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

    /// <summary>
    /// Inverse of the constructor's layout, returning a new array on each call.
    /// </summary>
    public bool[] GetVector()
    {
        bool[] vec = new bool[n * m];
        for (int i = 0; i < n; i++)
        {
            for (int j = 0; j < m; j++)
            {
                vec[j + i * m] = mat[i, j];
            }
        }
        return vec;
    }
}
