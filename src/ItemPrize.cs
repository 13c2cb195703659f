using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the UI references for a prize entry.
/// </summary>
public class ItemPrize : MonoBehaviour
{
    public Text text; // Ссылка на текст количества призов
    public Image Succer_day; // Ссылка на изображение призов
}
