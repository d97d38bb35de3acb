/*
 * Each frame, sets one image per heart: image i shows full when i < health and is visible when i <
 * nrHearts. With health 3, nrHearts 5 and six images, images 0 to 2 are full, 3 and 4 are empty
 * and 5 is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeartsHealth : MonoBehaviour
{
    public int health;
    public int nrHearts;

    public Image[] hearts;
    public Sprite fullHeart;
    public Sprite emptyHeart;

    // Update is called once per frame
    void Update()
    {
        for(int i = 0; i < hearts.Length; i++)
        {
            if(i < health)
            {
                hearts[i].sprite = fullHeart;
            }
            else
            {
                hearts[i].sprite = emptyHeart;
            }

            if(i < nrHearts)
            {
                hearts[i].enabled = true;
            }
            else
            {
                hearts[i].enabled = false;
            }
        }
    }
}
