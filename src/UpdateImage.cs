/*
 * Switches the Image to afterImage when one is set and shows item when one is set. It then moves
 * and resizes this RectTransform to fixed values.
 */
using UnityEngine;
using UnityEngine.UI;

// 可以替换图片的脚本
public class UpdateImage : MonoBehaviour
{
    public Sprite afterImage; // 之后的图片

    public GameObject item; // 变成图片之后物体的显示

    public void ChangeImage()
    {
        if (afterImage != null)
        {
            _image.sprite = afterImage;
        }

        if (item != null)
        {
            item.SetActive(true);
        }

        // Position and size are applied even when neither afterImage nor item is set.
        _rectTransform.localPosition = new Vector3(-655.158f, 36.986f, 0);
        _rectTransform.sizeDelta = new Vector2(356, 294);
    }

    private Image _image;
    private RectTransform _rectTransform;

    /// <summary>
    /// The components are cached here, so ChangeImage needs Start to have run first.
    /// </summary>
    private void Start()
    {
        _image = GetComponent<Image>();
        _rectTransform = GetComponent<RectTransform>();
    }
}
