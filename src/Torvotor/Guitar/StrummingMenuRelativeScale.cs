/*
 * On screens wider than an aspect of 1.777, shrinks this object's x and y scale by the excess
 * aspect and enlarges its child named "Sprite" by the same amount, once at Start.
 */
using UnityEngine;

namespace Torvotor.Guitar
{
    public class StrummingMenuRelativeScale : MonoBehaviour
    {
        Camera mainCamera;
        Vector3 newScale;

        void Start()
        {
            mainCamera = Camera.main;
            TransformObject();
        }

        void TransformObject()
        {
            newScale = transform.localScale;

            // E.g. an aspect of 2.0 gives 0.223: a scale of 1 becomes 0.777 and the child's 1
            // becomes 1.223; at 1.777 or narrower nothing changes.
            float dif = (mainCamera.aspect - 1.777f);
            if (dif > 0)
            {
                newScale.x -= dif;
                newScale.y -= dif;

                if (transform.localScale != newScale)
                {
                    transform.localScale = newScale;
                    newScale = transform.FindChild("Sprite").localScale;
                    newScale.x += dif;
                    newScale.y += dif;
                    transform.FindChild("Sprite").localScale = newScale;

                }
            }
        }


    }

}
