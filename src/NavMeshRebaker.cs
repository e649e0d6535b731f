/*
 * Rebuilds the NavMesh surface once, on Update call UpdatesToRebake + 1 (the third by default),
 * then removes this component.
 */
using UnityEngine;

public class NavMeshRebaker : MonoBehaviour
{
    public UnityEngine.AI.NavMeshSurface Surface;
    int _updatesPassed;
    public int UpdatesToRebake = 2;

    void Update()
    {
        if (_updatesPassed++ == UpdatesToRebake)
        {
            Surface.BuildNavMesh();
            Destroy(this);
        }
    }
}
