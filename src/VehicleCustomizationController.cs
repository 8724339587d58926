/*
 * Applies a chosen look to a vehicle by switching named accessory objects on and applying a
 * chassis texture. Show first hides every accessory, then activates the front and side ones whose
 * GameObject names equal their ids, and records a weapon controller only for a front accessory
 * marked as a weapon. Init must run first to cache the chassis material.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class VehicleCustomizationController : BaseMonoBehaviour {
	[SerializeField] List<GameObject> accessories = default;
	[SerializeField] List<Texture> textures = default;
    [SerializeField] GameObject chassis = default;

	[HideInInspector] public IVehicleWeaponController weaponController = default;
	Material chassisMaterial = default;

    public bool HasWeapon => weaponController != null;

    //----------------------------------------------------

	public override void Init() {
		HideAccessories();
        // Renderer.material gives this renderer its own material instance, so texture swaps don't
        // change other vehicles.
        chassisMaterial = chassis.GetComponent<Renderer>().material;
    }

    public void Show(VehicleCustomizationData vehicleCustomizationData) {
		HideAccessories();
		ShowAccessories(vehicleCustomizationData);
		ShowSkin(vehicleCustomizationData);
	}

    void HideAccessories() {
    	accessories.ForEach(accessory => accessory.SetActive(false));
    }

    void ShowAccessories(VehicleCustomizationData vehicleCustomizationData) {
    	// Cleared on every Show, so HasWeapon is false unless the new front accessory is a weapon
    	// that is actually found.
    	weaponController = null;

		if (vehicleCustomizationData.frontAccessory != null) {
			// The first accessory whose name matches is used. An unknown id activates nothing.
			GameObject accessoryObject = accessories.FirstOrDefault(accessory => accessory.name == vehicleCustomizationData.frontAccessory.id);

			if (vehicleCustomizationData.frontAccessory.isWeapon && accessoryObject != null) {
				weaponController = accessoryObject.GetComponent<IVehicleWeaponController>();
			}

			if (accessoryObject != null) {
				accessoryObject.SetActive(true);
			}
		}

		if (vehicleCustomizationData.sideAccessory != null) {
			GameObject accessoryObject = accessories.FirstOrDefault(accessory => accessory.name == vehicleCustomizationData.sideAccessory.id);

			if (accessoryObject != null) {
				accessoryObject.SetActive(true);
			}
    	}
    }

    void ShowSkin(VehicleCustomizationData vehicleCustomizationData) {
		// skinID is cast and used as a list index, so skin 2 picks the third texture. An index
		// outside the list throws.
		chassisMaterial.mainTexture = textures[(int)vehicleCustomizationData.skinID];
    }
}
