using UnityEngine;

/* Extensions for the Color (https://docs.unity3d.com/ScriptReference/Color.html) struct:
Color32 values are integers from 0 to 255, matching the representation of colors in Textures and the frame buffer.
	Unity stores and shows color values in gamma space typically, and it stores textures in compressed formats that also use non-linear encodings. When Unity imports textures that are marked as color textures, it decompresses them and converts them to linear space so the graphics hardware can use them correctly in shaders. Unlike the Color struct, Color32 values are stored and shown in gamma space and the encoding isn't different when imported. This is useful if you want to work with precise 8-bit encoded colors in the gamma space, for example passing a color to Texture2D.SetPixels32 and Texture2D.GetPixels32.
*/
public static class Colorx {

    //interpolates between two colors using HSL (for example)
    //don't know why it isn't built-in
    public static Color Slerp(this Color a, Color b, float t){
        // Interpolates in HSB space, so the hue sweeps between the two colours instead of the RGB
        // channels blending directly.
        return HSBColor.Lerp(HSBColor.FromColor(a), HSBColor.FromColor(b), t).ToColor();
    }

    //set hue. takes 0 - 360
    //DOESN'T CHANGE THE ORIGINAL COLOR
    public static void H(this Color c, int hue0to360, ref Color thisColor){
        // Like the other setters, reads and writes only thisColor. For example, a hue of 180 becomes 0.5.
        HSBColor hsb = HSBColor.FromColor(thisColor);

        hsb.h = hue0to360 / 360f;
        thisColor = HSBColor.ToColor(hsb);
    }

    //set hue (using 0 - 1 range)
    public static void H (this Color c, float hue0to1, ref Color thisColor){
        // This overload converts thisColor, so the value of c is not used.
        HSBColor hsb = HSBColor.FromColor(thisColor);

        hsb.h = hue0to1;
        thisColor = HSBColor.ToColor(hsb);
    }

    //set SATURATION (0 - 360)
    public static void S (this Color c, int saturation0to360, ref Color thisColor){
        HSBColor hsb = HSBColor.FromColor(thisColor);

        // Divides by 360, so 180 gives 0.5 saturation. Use 360 for full saturation.
        hsb.s = saturation0to360 / 360f;
        thisColor = HSBColor.ToColor(hsb);
    }

    //set SATURATION (0 - 1)
    public static void S (this Color c, float saturation0to1, ref Color thisColor){
        HSBColor hsb = HSBColor.FromColor(thisColor);

        hsb.s = saturation0to1;
        thisColor = HSBColor.ToColor(hsb);
    }

    //set BRIGHTNESS (0 - 360)
    public static void B (this Color c, int brightness0to360, ref Color thisColor){
        HSBColor hsb = HSBColor.FromColor(thisColor);

        // Divides by 360, so 180 gives 0.5 brightness. Use 360 for full brightness.
        hsb.b = brightness0to360 / 360f;
        thisColor = HSBColor.ToColor(hsb);
    }

    //set BRIGHTNESS (0 - 1)
    public static void B (this Color c, float brightness0to1, ref Color thisColor){
        HSBColor hbs = HSBColor.FromColor(thisColor);

        hbs.b = brightness0to1;
        thisColor = HSBColor.ToColor(hbs);
    }
}
