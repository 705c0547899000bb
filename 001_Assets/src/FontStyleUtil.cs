/*
 * Central table of text colours and sizes: GetFontColor maps a FontColor value to a Color and
 * GetFontSize maps a FontSize value to an integer size, each falling back to a default for values
 * without a case.
 */
using UnityEngine;

public class FontStyleUtil  {
	
	/// <summary>
	/// Hex strings carry eight digits, two per channel with alpha last; e.g. StrOrange's ee is 238,
	/// and 238/255 ≈ 0.933 matches mColor21's red.
	/// </summary>
	public static string StrMistyroe="#ffe0e0ff";
	public static string StrPink="#ff9cbbff";
	public static string StrWhite="#ffffffff";
	public static string StrDarkGrey="#636772ff";
	public static string StrSilver="#a6a6a6ff";
	public static string StrRed="#ff0000ff";
	public static string StrOrange="#ee774aff";
	
	public static Color mColor1=new Color(1.0f,1f,1.0f,1f);
	public static Color mColor2=new Color(0.6509804f,0.6627451f,0.65882355f,1f);
	public static Color mColor3=new Color(0.3882353f,0.40392157f,0.44705883f,1f);
	public static Color mColor9=new Color(0.0f,0.0f,0.0f,1f);//黑色
	public static Color mColor11=new Color(1.0f,0.49803922f,0.62352943f,1f);//新粉色
	public static Color mColor12=new Color(1.0f,0.38039216f,0.4392157f,1f);
	public static Color mColor13=new Color(1f,0.8745098f,0.8745098f,1f);
	public static Color mColor21 = new Color(0.93333334f,0.46666667f,0.2901961f,1f);//橘黄色
	public static Color mColor14 = new Color(0.56078434f, 0.42745098f, 0.28627452f,1f);//土色
	/// <summary>
	/// Built with three components, so alpha takes the Color default of 1.
	/// </summary>
	public static Color mColor15 = new Color(1f, 0.627451f, 0.78431374f);//新粉红色
	
	/// <summary>
	/// Sizes rise in steps of four up to 52, then 60 and 66.
	/// </summary>
	private static int mSize1=20;
	private static int mSize2=24;
	private static int mSize3=28;
	private static int mSize4=32;
	private static int mSize5=36;
	private static int mSize6=40;
	private static int mSize7=44;
	private static int mSize8=48;
	private static int mSize9=52;
	private static int mSize10=60;
	private static int mSize11=66;
	
	
	
    /// <summary>
    /// Any FontColor without a case returns mColor1, opaque white.
    /// </summary>
    public static Color GetFontColor(FontColor _color)
    {
		switch(_color)
	  {

			case FontColor.白色:
			{
				return mColor1;
			}
			case FontColor.银白色:
			{
				return mColor2;
			}
			case FontColor.灰石色:
			{
				return mColor3;
			}
			case FontColor.黑色:
            {
		      return mColor9;
		    }
          	case FontColor.粉红色:
            {
		      return mColor11;
		    }
          	case FontColor.韩红:
            {
		      return mColor12;
		    }
            case FontColor.浅玫瑰色:
		    {
				return mColor13;
			}
            case FontColor.土黄色:
		    {
				return mColor14;
			}
            case FontColor.新粉红色:
		    {
				return mColor15;
			}
		case FontColor.橘黄色:
			{
				return mColor21;
			}
          default:
		      {
		        return mColor1;
				}
		}
    }
	
	/// <summary>
	/// The number in each FontSize name equals the size returned, e.g. H1_40 gives mSize6, which is
	/// 40; any other value falls back to mSize3, 28.
	/// </summary>
	public static int GetFontSize(FontSize _size)
	{
     switch(_size)
	 {
		   case FontSize.H5_20:
		      {
		        return mSize1;
		      }
		   
		   case FontSize.H4_24:
		      {
			    return mSize2;
		      }
		   
		   case FontSize.H3_28:
		      {
			    return mSize3;
		      }
		   
		   case FontSize.H2_32:
		      {
			    return mSize4;
		      }

           case FontSize.H1_40:
		      {
			    return mSize6;
		      }
		   
		   case FontSize.H0_52:
		      {
			    return mSize9;
		      }
		   
           case FontSize.H0_60:
           {
               return mSize10;
           }
		   
		   case FontSize.H0_66:
		      {
			    return mSize11;
		      }
		   default:
		      {
		        return mSize3;
		      }
	  }
	}



}
