/*
 * Looks up UI sprites held by this asset and promo title images kept on disk. Sprites are matched
 * by name: vehicle and IAP item thumbs by ID, and accessory thumbs by theme name followed by type
 * name; when nothing matches, the lookup returns null. Promo title images are written by
 * SetPromoTitleTexture to the PromoTitleImages folder under the persistent data path, and
 * GetPromoTitleTextureByID reads them back as textures.
 */
using System.IO;
using System.Linq;
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "ResourcesSystem", menuName = "ScriptableObject/ResourcesSystem", order = 1)]
public class ResourcesSystem : SingletonScriptableObject<ResourcesSystem>
{
    public List<Sprite> vehicleThumbs;
    public List<Sprite> accessoryThumbs;
    public List<Sprite> iapItemThumbs;

    #region Resources methods
    public Sprite GetVehicleThumbByID(string id)
    {
        return vehicleThumbs.FirstOrDefault(thumb => thumb.name == id);
    }

    public Sprite GetAccessoryThumb(CatalogAccessory catalogAccessory)
    {
        return accessoryThumbs.FirstOrDefault(thumb => thumb.name == catalogAccessory.theme.ToString() + catalogAccessory.accessoryType.ToString());
    }

    public Sprite GetIAPItemThumbByID(string id)
    {
        return iapItemThumbs.FirstOrDefault(thumb => thumb.name == id);
    }

    public Texture GetPromoTitleTextureByID(string id)
    {
        // The ID is used as the file name, extension included.
        if (File.Exists(Application.persistentDataPath + PROMO_TITLE_IMAGES_PATH + id))
        {
            byte[] bytes = File.ReadAllBytes(Application.persistentDataPath + PROMO_TITLE_IMAGES_PATH + id);

            // The starting 4x4 size does not last, because LoadImage resizes the texture to match
            // the decoded image.
            Texture2D texture = new Texture2D(4, 4, TextureFormat.RGBA32, false);

            texture.LoadImage(bytes);

            return texture;
        }

        // Returned when no file exists for this ID.
        return null;
    }

    public const string PROMO_TITLE_IMAGES_PATH = "/PromoTitleImages/";

    public void SetPromoTitleTexture(string id, Texture texture)
    {
        if (!Directory.Exists(Application.persistentDataPath + PROMO_TITLE_IMAGES_PATH))
            Directory.CreateDirectory(Application.persistentDataPath + PROMO_TITLE_IMAGES_PATH);

        // IDs ending in .png are saved as PNG and all others as JPG. The texture must be a
        // Texture2D, because otherwise the cast yields null.
        byte[] bytes = id.EndsWith(".png") ? (texture as Texture2D).EncodeToPNG() : (texture as Texture2D).EncodeToJPG();

        File.WriteAllBytes(Application.persistentDataPath + PROMO_TITLE_IMAGES_PATH + id, bytes);
    }
    #endregion
}
