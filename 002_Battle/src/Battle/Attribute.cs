/*
 * Gives the multiplier for an attacking attribute against a defending one: AttackRate dispatches
 * on the attacker to one private check per attribute, and each check compares the defender and
 * returns 1.5, 0.5, 1.2 or the neutral 1. The five elements form one cycle, the two light
 * attributes counter each other, the four seasons form a second cycle, and the remaining special
 * attributes get a flat bonus over defenders whose underlying value is 1 to 7.
 */
using UnityEngine;

namespace Battle{
	public class Attribute{
		/// <summary>
		/// Returned as multipliers by the checks below; 1f is the neutral rate used whenever no
		/// rule matches.
		/// </summary>
		public const float 	WEEKNESS_RATE			= 0.5f;
		public const float 	STORANGTH_RATE			= 1.5f;
		public const float	EPIC_RATE				= 1.2f;
		public const float 	GALAXY_RATE				= 1.5f;

		/// <summary>
		/// Only forwards the attribute's numeric value to Dinosaur.AttributeIconName with the
		/// small-icon variant.
		/// </summary>
		public static string GetSpriteName(DinosaurLib.EnumDinosaurAttribute type){
			return Dinosaur.AttributeIconName((int)type, Dinosaur.AttributeIconStatus.SmallIcon);
		}

		/// <summary>
		/// Attackers with no case here, and defenders a check does not name, get 1f. Example: FIRE
		/// attacking LEAF goes to FireCheck and returns 1.5, while LEAF attacking FIRE goes to
		/// WoodCheck and returns 0.5.
		/// </summary>
		public static float AttackRate(DinosaurLib.EnumDinosaurAttribute attackType, DinosaurLib.EnumDinosaurAttribute deffenceType){
			switch(attackType){
			case DinosaurLib.EnumDinosaurAttribute.FIRE:
				return FireCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.LEAF:
				return WoodCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.EARTH:
				return EarthCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.LIGHTNING:
				return ThurnderCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.WATER:
				return WaterCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.BRIGHTNESS:
				return BrightNessCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.DARK:
				return DarkCheck(deffenceType);

			case DinosaurLib.EnumDinosaurAttribute.EPIC:
				return EpicCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.BIRTHSTONE:
				return BirthStoneCheck(deffenceType);

			case DinosaurLib.EnumDinosaurAttribute.SPRING:
				return SpringCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.SUMMER:
				return SummerCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.AUTUMN:
				return AutumnCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.WINTER:
				return WinterCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.GALAXY:
				return GalaxyCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.ZODIAC:
				return ZodiacCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.SUN:
				return SunCheck(deffenceType);
			case DinosaurLib.EnumDinosaurAttribute.MOON:
				return MoonCheck(deffenceType);
			}

			return 1f;
		}

		/// <summary>
		/// Each element beats the next in the cycle FIRE, LEAF, EARTH, LIGHTNING, WATER, back to
		/// FIRE; each check returns STORANGTH_RATE against the one it beats and WEEKNESS_RATE
		/// against the one that beats it.
		/// </summary>
		static float FireCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.LEAF)
				return Attribute.STORANGTH_RATE;
			if(deffence == DinosaurLib.EnumDinosaurAttribute.WATER)
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float WoodCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.EARTH)
				return Attribute.STORANGTH_RATE;
			if(deffence == DinosaurLib.EnumDinosaurAttribute.FIRE)
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float EarthCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.LIGHTNING)
				return Attribute.STORANGTH_RATE;
			if(deffence == DinosaurLib.EnumDinosaurAttribute.LEAF)
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float ThurnderCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.WATER)
				return Attribute.STORANGTH_RATE;
			if(deffence == DinosaurLib.EnumDinosaurAttribute.EARTH)
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float WaterCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.FIRE)
				return Attribute.STORANGTH_RATE;
			if(deffence == DinosaurLib.EnumDinosaurAttribute.LIGHTNING)
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		/// <summary>
		/// BRIGHTNESS and DARK each get 1.5 against the other only; neither has a weakness.
		/// </summary>
		static float BrightNessCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.DARK)
				return Attribute.STORANGTH_RATE;
			return 1f;
		}

		static float DarkCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(deffence == DinosaurLib.EnumDinosaurAttribute.BRIGHTNESS)
				return Attribute.STORANGTH_RATE;
			return 1f;
		}

		/// <summary>
		/// Flat EPIC_RATE against any defender whose underlying enum value is from 1 to 7
		/// inclusive; the same range test is repeated in BirthStoneCheck, GalaxyCheck, ZodiacCheck,
		/// SunCheck and MoonCheck, so a change to the range must be made in each.
		/// </summary>
		static float EpicCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}

		static float BirthStoneCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}

		/// <summary>
		/// The seasons form a cycle: SPRING beats WINTER, WINTER beats AUTUMN, AUTUMN beats SUMMER
		/// and SUMMER beats SPRING, each with 1.5, and the reverse pairing gives 0.5.
		/// </summary>
		static float SpringCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if( deffence == DinosaurLib.EnumDinosaurAttribute.WINTER )
				return Attribute.STORANGTH_RATE;
			if( deffence == DinosaurLib.EnumDinosaurAttribute.SUMMER )
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float SummerCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if( deffence == DinosaurLib.EnumDinosaurAttribute.SPRING )
				return Attribute.STORANGTH_RATE;
			if( deffence == DinosaurLib.EnumDinosaurAttribute.AUTUMN )
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float AutumnCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if( deffence == DinosaurLib.EnumDinosaurAttribute.SUMMER )
				return Attribute.STORANGTH_RATE;
			if( deffence == DinosaurLib.EnumDinosaurAttribute.WINTER )
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		static float WinterCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if( deffence == DinosaurLib.EnumDinosaurAttribute.AUTUMN )
				return Attribute.STORANGTH_RATE;
			if( deffence == DinosaurLib.EnumDinosaurAttribute.SPRING )
				return Attribute.WEEKNESS_RATE;
			return 1f;
		}

		/// <summary>
		/// The EPIC test comes first, so an EPIC defender gets GALAXY_RATE even if its value lay in
		/// the 1 to 7 range.
		/// </summary>
		static float GalaxyCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if( deffence == DinosaurLib.EnumDinosaurAttribute.EPIC )
				return Attribute.GALAXY_RATE;
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}

		static float ZodiacCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}

		static float SunCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}

		static float MoonCheck(DinosaurLib.EnumDinosaurAttribute deffence){
			if(1 <= (int)deffence && (int)deffence <= 7)
				return Attribute.EPIC_RATE;
			return 1f;
		}
	}
}
