using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paints corruption onto the terrain by moving texture weight and detail (grass) instances from
/// light layers to dark ones, and tests whether a point is infected.
/// </summary>
public class TerrainManager : MonoBehaviour
{
    public Terrain Terrain;

    public int LightTextureIndex;
    public int[] LightGrassIndices;

    public int DarkTextureIndex = 2;
    public int[] DarkGrassIndices;

    public float UpdateEverySeconds = 0.5f;
    public float Duration = 2.0f;

    public float ViewingDistance = 10f;

    // Use this for initialization
    void Start()
    {
        if (Terrain == null)
        {
            Terrain = FindObjectOfType<Terrain>();

            if (Terrain == null)
            {
                Debug.LogError("No Terrain found. TerrainManager needs a terrain to operate on.");
            }
            else if (Terrain.GetComponent<TerrainRestorer>() == null)
            {
                Terrain.gameObject.AddComponent<TerrainRestorer>();
                Debug.LogWarning("No TerrainRestorer found on " + Terrain.name + ". Added one automatically.");
            }
        }

        // Light and dark grass indices are paired by position, so both arrays must have the same
        // length.
        if (LightGrassIndices.Length != DarkGrassIndices.Length)
        {
            Debug.LogError("Amounts of light and dark grass indices don't match. Please provide them as pairs (for each light one there needs to be a corresponding dark one at the same index.");
        }
    }

    public bool IsInfected(Vector3 position)
    {
        Vector2 mapCoordinates = TerrainAlphaMapPosFromWorldPos(position);
        // The alphamap is read as [y, x, layer] in Unity, so x and y are passed as the start
        // coordinates of a 1×1 block.
        float darkTexWeight = Terrain.terrainData.GetAlphamaps((int)mapCoordinates.x, (int)mapCoordinates.y, 1, 1)[0, 0, DarkTextureIndex];
        return darkTexWeight >= GameManager.Instance.AltarInfectionDamageThreshold;
    }

    public void DrawAtPosition(Vector3 position, float radius)
    {
        StartCoroutine(TerrainAlphaMapDraw(position, radius));
        StartCoroutine(TerrainDetailMapDraw(position, radius));
    }

    IEnumerator TerrainAlphaMapDraw(Vector3 position, float radius)
    {
        // Sanitize input
        if (radius < 1f)
        {
            radius = 1f;
        }

        // Get area position and dimensions
        Vector2 mapCoordinates = TerrainAlphaMapPosFromWorldPos(position);
        int mapCenterX = (int)mapCoordinates.x;
        int mapCenterY = (int)mapCoordinates.y;
        // Converts the world radius using only the terrain's x size, so a non-square terrain gets
        // a circle sized along x.
        int mapRadius = (int)TerrainAlphaMapRadiusFromWorldRadius(radius);
        int mapDiameter = 2 * mapRadius;
        int mapX = mapCenterX - mapRadius;
        int mapY = mapCenterY - mapRadius;
        // Near the border the area is clipped to the map; the circle keeps its middle.
        int clipX = Mathf.Max(mapX, 0);
        int clipY = Mathf.Max(mapY, 0);
        int clipWidth = Mathf.Min(mapX + mapDiameter, Terrain.terrainData.alphamapWidth) - clipX;
        int clipHeight = Mathf.Min(mapY + mapDiameter, Terrain.terrainData.alphamapHeight) - clipY;

        // Get the alphamap of the area
        float[,,] areaAlphaMap = Terrain.terrainData.GetAlphamaps(clipX, clipY, clipWidth, clipHeight);
        int areaWidth = areaAlphaMap.GetLength(0);
        int areaHeight = areaAlphaMap.GetLength(1);

        // Transition to this value
        float lightEndValue = 0f;
        float darkEndValue = 1f;

        // Iterate over area and draw
        for (int x = 0; x < areaWidth; x++)
        {
            for (int y = 0; y < areaHeight; y++)
            {
                // Only samples within mapRadius of the box middle are painted, and each layer is
                // set straight to its end value rather than blended.
                if (InsideCircle(x + clipY - mapY, y + clipX - mapX, mapDiameter, mapDiameter, mapRadius))
                {
                    // Only the light and dark layers are written; weights in any other layer stay,
                    // so the sum can differ from one.
                    areaAlphaMap[x, y, LightTextureIndex] = lightEndValue;
                    areaAlphaMap[x, y, DarkTextureIndex] = darkEndValue;
                }
            }
        }

        // Set area when done
        Terrain.terrainData.SetAlphamaps(clipX, clipY, areaAlphaMap);

        yield return null;
    }

    /// <summary>
    /// Gets the X and Y position of the alphamap of the terrain for a point in the world
    /// </summary>
    /// <param name="position">Point in world</param>
    /// <returns>Position in alphamap of terrain</returns>
    Vector2 TerrainAlphaMapPosFromWorldPos(Vector3 position)
    {
        Vector3 terrainPosition = Terrain.transform.position;
        // Maps world x/z over the terrain size onto the alphamap resolution. On a 100-unit terrain
        // with a 512 map, 25 units in gives 128.
        float x = ((position.x - terrainPosition.x) / Terrain.terrainData.size.x) * Terrain.terrainData.alphamapWidth;
        float y = ((position.z - terrainPosition.z) / Terrain.terrainData.size.z) * Terrain.terrainData.alphamapHeight;
        return new Vector2(x, y);
    }

    /// <summary>
    /// Gets the alphamap radius of the terrain for a world radius.
    /// </summary>
    /// <param name="radius">World radius</param>
    /// <returns>Alphamap radius of terrain</returns>
    float TerrainAlphaMapRadiusFromWorldRadius(float radius)
    {
        return (radius / Terrain.terrainData.size.x) * Terrain.terrainData.alphamapWidth;
    }

    IEnumerator TerrainDetailMapDraw(Vector3 position, float radius)
    {
        // Sanitize input
        if (radius < 1f)
        {
            radius = 1f;
        }

        // Get area position and dimensions
        Vector2 mapCoordinates = TerrainDetailMapPosFromWorldPos(position);
        int mapCenterX = (int)mapCoordinates.x;
        int mapCenterY = (int)mapCoordinates.y;
        int mapRadius = (int)TerrainDetailMapRadiusFromWorldRadius(radius);
        int mapDiameter = 2 * mapRadius;
        int mapX = mapCenterX - mapRadius;
        int mapY = mapCenterY - mapRadius;
        // Near the border the area is clipped to the map; the circle keeps its middle.
        int clipX = Mathf.Max(mapX, 0);
        int clipY = Mathf.Max(mapY, 0);
        int clipWidth = Mathf.Min(mapX + mapDiameter, Terrain.terrainData.detailWidth) - clipX;
        int clipHeight = Mathf.Min(mapY + mapDiameter, Terrain.terrainData.detailHeight) - clipY;

        for (int i = 0; i < LightGrassIndices.Length; i++)
        {
            int lightIndex = LightGrassIndices[i];
            int darkIndex = DarkGrassIndices[i];

            int[,] lightAreaDetailMap = Terrain.terrainData.GetDetailLayer(clipX, clipY, clipWidth, clipHeight, lightIndex);
            int[,] darkAreaDetailMap = Terrain.terrainData.GetDetailLayer(clipX, clipY, clipWidth, clipHeight, darkIndex);

            int lightAreaWidth = lightAreaDetailMap.GetLength(0);
            int lightAreaHeight = lightAreaDetailMap.GetLength(1);

            // Iterate over area and draw
            for (int x = 0; x < lightAreaWidth; x++)
            {
                for (int y = 0; y < lightAreaHeight; y++)
                {
                    // Grass is moved rather than copied, keeping its density, and only where light
                    // grass exists; existing dark grass elsewhere is left alone.
                    if (InsideCircle(x + clipY - mapY, y + clipX - mapX, mapDiameter, mapDiameter, mapRadius) && lightAreaDetailMap[x, y] != 0)
                    {
                        darkAreaDetailMap[x, y] = lightAreaDetailMap[x, y];
                        lightAreaDetailMap[x, y] = 0;
                    }
                }
            }

            // Set area when done
            Terrain.terrainData.SetDetailLayer(clipX, clipY, lightIndex, lightAreaDetailMap);
            Terrain.terrainData.SetDetailLayer(clipX, clipY, darkIndex, darkAreaDetailMap);
        }
        yield return null;
    }

    /// <summary>
    /// Gets the X and Y position of the detail map of the terrain for a point in the world
    /// </summary>
    /// <param name="position">Point in world</param>
    /// <returns>Position in Detailmap of terrain</returns>
    Vector2 TerrainDetailMapPosFromWorldPos(Vector3 position)
    {
        Vector3 terrainPosition = Terrain.transform.position;
        float x = ((position.x - terrainPosition.x) / Terrain.terrainData.size.x) * Terrain.terrainData.detailWidth;
        float y = ((position.z - terrainPosition.z) / Terrain.terrainData.size.z) * Terrain.terrainData.detailHeight;
        return new Vector2(x, y);
    }

    /// <summary>
    /// Gets the detail map radius of the terrain for a world radius.
    /// </summary>
    /// <param name="radius">World radius</param>
    /// <returns>Detail map radius of terrain</returns>
    float TerrainDetailMapRadiusFromWorldRadius(float radius)
    {
        return (radius / Terrain.terrainData.size.x) * Terrain.terrainData.detailWidth;
    }

    /// <summary>
    /// Checks whether a point is inside a circle with the center at the center of the supplied area and the supplied radius
    /// </summary>
    /// <param name="x">point</param>
    /// <param name="y">point</param>
    /// <param name="width">width of area</param>
    /// <param name="height">height of area</param>
    /// <param name="radius">radius of circle</param>
    /// <returns>true, if point is inside the circle, false, otherwise</returns>
    bool InsideCircle(int x, int y, int width, int height, float radius)
    {
        // The width and height halves use integer division, so on an even-sized box the center is
        // the cell just past the middle.
        return ((x - width / 2) * (x - width / 2) + (y - height / 2) * (y - height / 2)) < (radius * radius);
    }
}
