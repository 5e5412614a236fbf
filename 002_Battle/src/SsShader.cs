/*
 * Declares shared enums and interfaces for animation data: format version codes, play direction,
 * color and alpha blend modes, interpolation kinds, per-key attributes, part types, key value
 * types and a bit-packed shader type. The interfaces let attribute values be cloned and set from
 * an object, interpolated between two key values given a curve and their integer frame times, and
 * compared as keyframes.
 */
using System;
using UnityEngine;

#pragma warning disable 162

public interface SsAttrValueInterface {
  SsAttrValueInterface Clone();
}

public interface SsAttrValue {
  bool HasValue { get; }
  void SetValue(object v);
  int RefKeyIndex { get; set; }
}

public enum SsAnimeFormatVersion {
  V100 = 0x10070,
  V199 = 0x19900,
  V200 = 0x20000,
  V300 = 0x30000,
  V315 = 0x31500,
  V320 = 0x32000,
  V332 = 0x33200,
  V400 = 0x40000
}

public enum SsSceneFormatVersion {
  V300 = 0x30000,
  V315 = 0x31500,
  V320 = 0x32000,
  V332 = 0x33200,
}

public enum SsAnimePlayDirection {
  Forward,
  Reverse,
  RoundTrip,
  ReverseRoundTrip,
}

public enum SsAlphaBlendOperation {
  Non, // パーツに設定された値のみが適用される
  Mix, // 上に合成
  Mul, // 乗算
  Add, // 加算
  Sub, // 減算
  /// <summary>
  /// Num is the count of real members (5 here), not a blend mode itself.
  /// </summary>
  Num
}

public enum SsInterpolationType {
  None   = 0, // ブレンド無し
  Linear = 1, // 線形補間
  Hermite = 2,
  Bezier = 3,
  Num
}

public enum SsInheritanceType {
  Parent,
  Self,
  Num
}

public enum SsColorBlendOperation {
  Non, // パーツに設定された値のみが適用される
  Mix, // 上に合成
  Mul, // 乗算
  Add, // 加算
  Sub, // 減算
  Num
}


public enum SsColorBlendTarget {
  None,		//ターゲット無し
  Overall,	//パーツ全体に反映
  Vertex,	//各頂点に反映
  Num
}

/// <summary>
/// Attribute values run from 0 to 20 with no gaps, so Num is 21, one past the last attribute.
/// </summary>
public enum SsKeyAttr {
  PosX = 0,
  PosY = 1,
  Angle = 2,
  ScaleX = 3,
  ScaleY = 4,
  Trans = 5,	//Transparency ->Opacity
  Prio = 6,
  FlipH = 7,
  FlipV = 8,
  Hide = 9,
  PartsCol = 10,
  PartsPal = 11,

  Vertex = 12,
  User = 13,	//UserData
  Sound = 14,	//Sound

  ImageOffsetX = 15,
  ImageOffsetY = 16,
  ImageOffsetW  = 17,
  ImageOffsetH  = 18,
  OriginOffsetX = 19,
  OriginOffsetY = 20,

  Num
}

public enum SsPartType {
	Normal,
	Root,
	Null,
	Bound,
	Sound,
	Num
}

public enum SsKeyValueType {
	Data,
	Param,
	Point,
	Palette,
	Color,
	Vertex,
	User,
	Sound,

	Num
}

// Interpolationで使える補間方法の厳密なenum
public enum SsKeyCastType {
	Int,
	Float,
	Bool,
	Hex,
	Degree,
	Other,
	Num
}


public interface SsInterpolatable {
  /// <summary>
  /// Both methods take the same curve, time, two end values and the integer frames of those values.
  /// </summary>
  SsInterpolatable GetInterpolated( SsCurveParams curve, float time , SsInterpolatable startValue , SsInterpolatable endValue , int startTime , int endTime );
  SsInterpolatable Interpolate( SsCurveParams curve, float time , SsInterpolatable startValue , SsInterpolatable endValue , int startTime , int endTime );
}

public interface SsKeyFrameInterface {
  SsKeyValueType ValueType { get; set; }
  int Time { get; set; }
  object ObjectValue { get; set; }

  bool EqualsValue( SsKeyFrameInterface rhs );
  SsCurveParams Curve { get; set; }
}

/**
*	マテリアルのブレンド方法
*/
//	マテリアルのブレンド方法
public enum SsMaterialColorBlendOperation 
{
	Non,	//パーツに設定された値のみが適用される
	Mul,	//乗算
	Num,
}


/// <summary>
/// Packs three fields into one value: the color operation in bits 0–3, the alpha operation in bits
/// 4–7 (AlphaShift 4) and material color in bit 8 (MatColShift 8). For example MulColor | AddAlpha
/// is 0x02 | 0x30 = 0x32, and masking with AlphaMask then shifting right by 4 gives 3.
/// </summary>
[Flags]
public enum SsShaderType {
  NonColor     = 0x00,
  MixColor     = 0x01,
  MulColor     = 0x02,
  AddColor     = 0x03,
  SubColor     = 0x04,
  ColorMask    = 0x0F,

  AlphaShift   = 4,
  NonAlpha     = 0x00,
  MixAlpha     = 0x10,
  MulAlpha     = 0x20,
  AddAlpha     = 0x30,
  SubAlpha     = 0x40,
  AlphaMask    = 0xF0,

  MatColShift   = 8,
  NonMatColor  = 0x00,
  MulMatColor  = 0x100,

  /// <summary>
  /// Covers all three fields: 0x0F | 0xF0 | 0x100 = 0x1FF.
  /// </summary>
  Mask         = ColorMask | AlphaMask | MulMatColor,

  Num          = 50
}
