/*
 * Keeps a minimap texture scrolled so that the aircraft stays at its centre, and places a
 * destination arrow around the player icon. Initialize must run first. It loads a reference quad
 * for the city from Resources, gives the quad's texture to the RawImage, and keeps the quad's
 * transform as the link between world and map. Each UpdateMinimap call then turns the aircraft
 * position into a uvRect origin through GetRawImageUVsForMinimap. It also rotates the player icon
 * by the aircraft heading and puts the destination arrow on a fixed-radius circle, in the
 * direction of the destination airport.
 */
#region Using Directives

using UnityEngine;
using UnityEngine.UI;

#endregion

public class TGMinimapController : MonoBehaviour
{
    /// <summary>
    /// Transform of the hidden reference quad. A world point at its position maps to the centre of
    /// the texture, and its local X and Y scale give the world extent covered along X and Z.
    /// </summary>
    private Transform minimapReferenceTransform;

    public RawImage minimapImage;
    public RectTransform PlayerMinimapIcon;
    public RectTransform PlayerDestination;

    private Rect minimapRect;
    private Vector2 minimapUVs;
    /// <summary>
    /// Radius of the destination arrow around the player icon, in anchored UI units. With y at 0,
    /// the arrow always sits 142 units from the icon centre.
    /// </summary>
    private Vector2 minimapTargetOffset = new Vector2(142, 0);
    private float angleToDestinationRadians;
    private GameObject destinationAirport;
    private Vector2 minimapImageSize;
    /// <summary>
    /// Width and height of the uvRect set up on the RawImage, read once in Initialize. They never
    /// change afterwards, so they fix how much of the texture is visible; only the rect origin
    /// moves.
    /// </summary>
    private Vector2 minimapZoom;
    private float sinToDestination;
    private float cosToDestination;
    private bool isInited = false;

    /// <summary>
    /// Given a position in world space and information about the minimap configuration, calculates the UV coordinates
    /// For the base raw image to be repositioned to keep the specific point in the specified position.
    /// </summary>
    /// <param name="playerPosition">Point in world space to be tracked in the minimap.</param>
    /// <param name="minimapReferenceOverlay">Geometry or reference point in world space that is used to calculate 
    /// the position of the player inside the minimap. Because the minimap is an orto view, this reference can be a
    /// simple plane or empty that is positioned at 0, 0 in a XZ plane. The X position of this reference should be the
    /// minimum X point to which the minimap spans in world space and its center point should map to the center of the base minimap image</param>
    /// <param name="minimapImageSize">Size in pixels of the base image that is rendered in the minimap</param>
    /// <param name="rawImageZoom">
    /// Amount of normalized UV coordinates of the base raw image that will spanned by the UV coordinates retrieved by this function.
    /// 
    /// For example if we want to have the minimap instead of retrieving a single normalized UV coordinates in the range [0,1]; we want 
    /// to retrieve a [0,0.2] to zoom in the minimap, we would call this function with a ratio of 0.2,0.2.
    /// </param>
    /// <param name="uvs">Output value with the resulting UV</param>
    public void GetRawImageUVsForMinimap(Vector3 playerPosition, Transform minimapReferenceOverlay, Vector2 minimapImageSize,  Vector2 rawImageZoom, out Vector2 uvs)
    {
        /*
            The core of the algorithm that is making this minimap works is foundamentally simple: A simple transformation from 
            world space coordinates to UV coordinates texture.
            
            The transformation from word space coordinates to normalized UV coordinates is simply:
            normX = (worldSpaceX + XWorldSize /2.0) / XWorldSize
            normX = (worldSpaceY + YWorldSize /2.0) / YWorldSize
            
            A complete reference on a UV coordinate system can be found here: https://en.wikipedia.org/wiki/UV_mapping3
            
            In this case the width and height dimensions are the width and height of the area covered by the minimap e.g. YWordlSize and XWorldSize
            
            To convert to the dimensions of the texture as they are stored in memory we just need to multiply normX and normY by the width
            and height of the texture.
            
            In our case this texture is the the minimap image.
            imageX = normX * Width
            imageY = normY *Heigth
            
            Putting it all together:
            worldSpaceX = player.transform.position.x - minimapBaseReference.transform.position.x
            imageX = playerX + (minimapBaseReferenceObj.transform.size.x / 2f))  / minimapBaseReferenceObj.transform.size.x) * textureWidth
            
            finally, to center the coordinates at the point where the player is we need to remove half the width.
            uvX = (imageX - imageWidth /2)/ imageWidth
            
            
            Of course this is all calculated in normalized coordinates. To do this in absolute pixel coordinates, just multiply x and y 
            by the width and height of the image.
            */

        uvs.x = (((playerPosition.x - minimapReferenceOverlay.position.x) / minimapReferenceOverlay.localScale.x + 0.5f) * minimapImageSize.x - (minimapImageSize.x * rawImageZoom.x) / 2f) / minimapImageSize.x;
        // On each axis the pixel size cancels out, so the result is the normalized position minus
        // half the zoom: n = offset / scale + 0.5, then uv = n - zoom / 2. With the player exactly
        // on the reference position and a zoom of 0.2, n = 0.5 and uv = 0.4, so the visible window
        // 0.4..0.6 is centred on the player. World Z maps to texture V and uses the quad's
        // localScale.y as its extent.
        uvs.y = (((playerPosition.z - minimapReferenceOverlay.position.z) / minimapReferenceOverlay.localScale.y + 0.5f) * minimapImageSize.y - (minimapImageSize.y * rawImageZoom.y) / 2f) / minimapImageSize.y;
    }

    public void Initialize(GameObject pdestinationAirport, string cityName)
    {
        // The path is built from the lowercased city name. If no prefab exists there, the method
        // returns before setting anything and isInited stays false.
        GameObject quadPrefab = Resources.Load<GameObject>("Terrain/World/" + cityName.ToLower() + "/QuadMinimapReference");
        if (quadPrefab == null)
            return;
        GameObject quadReference = Instantiate(quadPrefab);
        if (quadReference == null)
            return;
        // The map image and its world placement come from the same prefab, because the texture is
        // taken from the quad's shared material.
        minimapImage.texture = quadReference.GetComponent<MeshRenderer>().sharedMaterial.mainTexture;
        minimapReferenceTransform = quadReference.transform;
        quadReference.SetActive(false);
        minimapImageSize = new Vector2(minimapImage.texture.width, minimapImage.texture.height);
        minimapZoom = new Vector2(minimapImage.uvRect.width, minimapImage.uvRect.height);
        minimapUVs = new Vector2();
        destinationAirport = pdestinationAirport;
        isInited = true;
    }

    #region Methods

    /// <summary>
    ///  Update UI. Should be called every frame.
    /// </summary>
    public void UpdateMinimap(Vector3 offset)
    {
        if (!isInited)
            return;
        // Update minimap image
        GetRawImageUVsForMinimap(TGAircraft.aircraftTransform.position + TGGameManager.Instance.worldOffset, minimapReferenceTransform, minimapImageSize, minimapZoom, out minimapUVs);
        // uvRect returns a struct, so it is copied, its origin is changed and the whole rect is
        // assigned back; a field of the returned struct cannot be set in place.
        minimapRect = minimapImage.uvRect;

        minimapRect.x = minimapUVs.x;
        minimapRect.y = minimapUVs.y;
        minimapImage.uvRect = minimapRect;

        // Arrow points towards the aircraft direction
        PlayerMinimapIcon.rotation = Quaternion.Euler(0, 0, -TGAircraft.aircraftTransform.rotation.eulerAngles.y);

        // Find dislocation from airport
        angleToDestinationRadians = Mathf.Atan2(destinationAirport.transform.position.z - TGAircraft.aircraftTransform.position.z, destinationAirport.transform.position.x - TGAircraft.aircraftTransform.position.x);
        // Atan2 of the Z and X differences gives the angle from world +X toward +Z, which the
        // arrow placement uses as screen +X toward +Y.
        sinToDestination = Mathf.Sin(angleToDestinationRadians); 
        cosToDestination = Mathf.Cos(angleToDestinationRadians);
        // Rotates minimapTargetOffset by that angle; with (142, 0) this gives (142·cos, 142·sin).
        // A destination along +Z gives an angle of π/2 and a position of (0, 142), directly above
        // the icon; one along +X gives (142, 0).
        PlayerDestination.anchoredPosition = new Vector2((cosToDestination * minimapTargetOffset.x) - (sinToDestination * minimapTargetOffset.y), (sinToDestination * minimapTargetOffset.x) + (cosToDestination * minimapTargetOffset.y));
        // Converts to degrees and subtracts 90, so the rotation is 0 for a destination along +Z
        // and -90 for one along +X.
        PlayerDestination.rotation = Quaternion.Euler(0, 0, (angleToDestinationRadians * (180f / Mathf.PI)) - 90);
    }
#endregion
}
