/*
 * Shows a rating of up to three stars: the first images get starOn, and the rest get the sprite
 * the first image had on the first call, each resized to its sprite. Values are clamped to 0–3, so
 * 5 lights three stars.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class UIStarsView : MonoBehaviour
{

    public Sprite starOn;
    Sprite starOff;

    public List<Image> StarsList;

    public void updateStarUI(int stars)
    {
        if(StarsList.Count == 0){
            return;
        }

        if(starOff == null)
        {
            starOff = StarsList[0].sprite;
        }
        stars = Mathf.Min(Mathf.Max(stars , 0) , 3);

        for(int i =0; i < StarsList.Count ;i++)
        {
            Image overrideImg =  StarsList[i];
            if(i < stars)
            {
                this.updateSprite(starOn , overrideImg);
            }
            else
            {
                this.updateSprite(starOff , overrideImg);
            }
        }
    }


    void updateSprite(Sprite sp , Image overrideImg)
    {
        Vector3 size = sp.bounds.size * 100;
        overrideImg.rectTransform.sizeDelta = size;
        // overrideSprite leaves the Image's sprite unchanged, so the off sprite read from
        // StarsList[0].sprite stays the original on later calls.
        overrideImg.overrideSprite = sp;
    }

}
