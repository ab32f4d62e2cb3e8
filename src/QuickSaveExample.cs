/*
 * Connects UI controls to the Save and Load helpers, storing text, an integer, a toggle and a
 * colour under fixed keys. The three slider handlers only change the cached color; UpdateColor
 * shows it on image, and LoadColor calls it after reading.
 */
using UnityEngine;
using System.IO;

public class QuickSaveExample : MonoBehaviour
{
    public GameObject image;
    /// <summary>
    /// Starts opaque white; each slider edits one channel, and alpha stays 1 unless LoadColor
    /// replaces the whole value.
    /// </summary>
    private Color color = new Color(1, 1, 1, 1);
    private Sprite sprite;

    /*
     * QuickSave Examples
     */
    public void SaveString(GameObject _input) {
        Save.SaveString("exampleString", _input.GetComponent<UnityEngine.UI.InputField>().text);
    }

    public void LoadString(GameObject _input) {
        _input.GetComponent<UnityEngine.UI.InputField>().text = Load.LoadString("exampleString");
    }

    public void SaveInt(GameObject _input) {
        // int.Parse throws a FormatException when the field text is not a whole number, so nothing
        // is saved then.
        Save.SaveInt("exampleInt", int.Parse(_input.GetComponent<UnityEngine.UI.InputField>().text));
    }

    public void LoadInt(GameObject _input) {
        _input.GetComponent<UnityEngine.UI.InputField>().text = Load.LoadInt("exampleInt").ToString();
    }

    public void SaveBool(GameObject _input) {
        Save.SaveBool("exampleBool", _input.GetComponent<UnityEngine.UI.Toggle>().isOn);
    }

    public void LoadBool(GameObject _input) {
        _input.GetComponent<UnityEngine.UI.Toggle>().isOn = Load.LoadBool("exampleBool");
    }

    public void UpdateColorR(GameObject _input) {
        color.r = _input.GetComponent<UnityEngine.UI.Slider>().value;
    }

    public void UpdateColorG(GameObject _input) {
        color.g = _input.GetComponent<UnityEngine.UI.Slider>().value;
    }

    public void UpdateColorB(GameObject _input) {
        color.b = _input.GetComponent<UnityEngine.UI.Slider>().value;
    }

    public void UpdateColor() {
        // A new 1x1 texture and sprite are made on every call; the previous ones are destroyed.
        if (sprite) {
            Destroy(sprite.texture);
            Destroy(sprite);
        }
        Texture2D texture = new Texture2D(1, 1);
        texture.SetPixel(0, 0, color);
        texture.Apply();
        // The Rect covers the single pixel and the pivot sits at its bottom-left corner; the Image
        // stretches this one colour over its area.
        sprite = Sprite.Create(texture, new Rect(0, 0, 1, 1), new Vector2(0, 0));
        image.GetComponent<UnityEngine.UI.Image>().sprite = sprite;
    }

    public void SaveColor() {
        Save.SaveColor("exampleColor", color);
    }

    public void LoadColor() {
        color = Load.LoadColor("exampleColor");
        UpdateColor();
    }
}
