/*
 * Draws a creature's icon at the given scale, choosing the first- or second-generation battle
 * sprite by the generation its exp gives, along with the small attribute icon and the level.
 */
using UnityEngine;
using DinosaurLib;

/// <summary>
/// A creature's icon with its attribute and level.
/// </summary>
public class CharaIcon : MonoBehaviour
{
	public UISprite icon;
	public UISprite attribute;
	public UILabel level;

	public void Initalize(DinosaurData data, Vector3 scale)
	{
		transform.localScale = scale;
		// Any generation other than the first uses the Battle2nd sprite.
		Dinosaur.DinoStatus status = Dinosaur.CalcGenerationFromExp(data.exp) == Dinosaur.Generation.GENERATION_1ST ? Dinosaur.DinoStatus.Battle1St : Dinosaur.DinoStatus.Battle2nd;
		icon.spriteName = Dinosaur.DinosaurIconName(data.dinosaurMasId, status);
		attribute.spriteName = Dinosaur.AttributeIconName(Dinosaur.GetAttributeId(data.dinosaurMasId), Dinosaur.AttributeIconStatus.SmallIcon);
		level.text = string.Format("Lv{0}", Dinosaur.CalcDinosaurLv(data.exp));
	}
}
