/*
 * Builds and owns a single-quad mesh: four vertices and two triangles, whose position, size, UVs
 * and colour come from the public fields. Initialise replaces any earlier mesh, hands the new one
 * to the MeshFilter and turns off shadows. After changing a field, call UpdateMesh or one of its
 * parts to push the change into the mesh.
 */
using UnityEngine;

[AddComponentMenu("Su/Sprite")]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class SuSprite : MonoBehaviour
{
    public Vector2 origin;
    public Vector2 size;
    public Vector2 minUV;
    public Vector2 maxUV;
    public Color color;

    public MeshFilter meshFilter;
    public MeshRenderer meshRenderer;

    void Start()
    {
        Initialise();
    }

    void OnDestroy()
    {
        DestroyMesh();
    }

    private void DestroyMesh()
    {
        if (mesh != null)
        {
            // Destroy is deferred and is not allowed outside play mode, so DestroyImmediate is
            // used there, for example when Reset runs in the editor.
            if (Application.isPlaying) Destroy(mesh); else DestroyImmediate(mesh);
            mesh = null;
        }
    }

    void Reset()
    {
        origin = Vector2.zero;
        size = Vector2.one;
        minUV = Vector2.zero;
        maxUV = Vector2.one;
        color = Color.white;
        Initialise();
    }

    public void UpdateMesh()
    {
        UpdateMeshVertices();
        UpdateMeshUVs();
        UpdateMeshColors();
    }

    public void UpdateMeshVertices()
    {
        if (mesh != null)
        {
            Vector2 extent = size * 0.5f;
            Vector3 o = (Vector3)origin;

            // Corners run top-left, top-right, bottom-right, bottom-left, and origin is
            // subtracted. For example, size (2,1) with origin (0.5,0) gives x from -1.5 to 0.5 and
            // y from -0.5 to 0.5.
            _positions[0] = new Vector3(-extent.x, +extent.y, +0.0f) - o;
            _positions[1] = new Vector3(+extent.x, +extent.y, +0.0f) - o;
            _positions[2] = new Vector3(+extent.x, -extent.y, +0.0f) - o;
            _positions[3] = new Vector3(-extent.x, -extent.y, +0.0f) - o;

            mesh.vertices = _positions;
            // Bounds are recalculated so that culling uses the new extents.
            mesh.RecalculateBounds();
        }
    }

    public void UpdateMeshUVs()
    {
        if (mesh != null)
        {
            // The UVs follow the same corner order, so the top-left vertex gets (minUV.x,
            // maxUV.y).
            _uvs[0] = new Vector2(minUV.x, maxUV.y);
            _uvs[1] = new Vector2(maxUV.x, maxUV.y);
            _uvs[2] = new Vector2(maxUV.x, minUV.y);
            _uvs[3] = new Vector2(minUV.x, minUV.y);

            mesh.uv = _uvs;
        }
    }

    public void UpdateMeshColors()
    {
        if (mesh != null)
        {
            // All four corners get the same colour, so the quad is tinted evenly.
            for (int colorIndex=0; colorIndex!=4; ++colorIndex)
            {
                _colors[colorIndex] = color;
            }

            mesh.colors = _colors;
        }
    }

    public void Initialise()
    {
        // Destroying the old mesh first keeps a second Initialise, such as Reset after Start, from
        // leaving the earlier mesh behind.
        DestroyMesh();
        mesh = new Mesh();
        meshFilter = gameObject.GetComponent<MeshFilter>();
        meshFilter.sharedMesh = mesh;
        meshRenderer = gameObject.GetComponent<MeshRenderer>();
        meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
        meshRenderer.receiveShadows = false;

        mesh.Clear();
        int[] triangles = {0, 1, 2, 0, 2, 3};

        UpdateMesh();

        // Triangles are set after UpdateMesh has filled the four vertices, because the indices 0
        // to 3 must point at existing vertices.
        mesh.triangles = triangles;
    }

    /// <summary>
    /// These buffers are reused on every update instead of being allocated each time.
    /// </summary>
    private Vector3[] _positions = new Vector3[4];
    private Vector2[] _uvs = new Vector2[4];
    private Color[] _colors = new Color[4];
    private Mesh mesh;
}
