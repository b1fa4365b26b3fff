/*
 * Lets the player turn a mosaic ring by dragging it, and counts the ring as solved when it is
 * released near zero rotation. Start gives the ring a random angle. OnMouseDown records the
 * pointer's angle and shows the board highlights, and Update turns the ring by how far the pointer
 * has swept since then. OnMouseUp keeps that angle and decides whether the ring snaps into place.
 * Rings listed in mosaicList must all be finished first, and a finished ring reports to
 * MosaicController and stops responding.
 */
using System.Collections.Generic;
using UnityEngine;

public class Mosaic : MonoBehaviour
{
    [SerializeField] private float rotationSpeed;
    [SerializeField] private float snapThreshold;
    [SerializeField] private GameObject boardFirst;
    [SerializeField] private GameObject boardSecond;


    private bool isSelected;
    private bool isActive;
    private float targetRotation;
    private float currentRotation;
    private float savedRotation;
    private bool click;

    private float startAngle;

    [SerializeField] private List<Mosaic> mosaicList;
    private float angle;

    void Start()
    {
        InitializeMosaic();
    }

    public void InitializeMosaic()
    {
        isActive = true;
        click = false;

        // Random start angle. Target, current and saved rotation all begin equal, so the first
        // drag starts from it.
        targetRotation = Random.Range(0f, 360f);
        transform.rotation = Quaternion.Euler(0f, 0f, targetRotation);
        currentRotation = targetRotation;
        savedRotation = targetRotation;
    }

    private void Update()
    {
        if (Input.GetMouseButton(0) && isSelected && isActive)
        {
            Vector3 currentMousePosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // Angle of the pointer around the world origin, not around the ring's own position, in
            // degrees from -180 to 180.
            angle = Mathf.Atan2(currentMousePosition.y, currentMousePosition.x) * Mathf.Rad2Deg;

            // Adds the pointer's swept angle to the rotation kept at the last release. With target
            // 100, start 30 and the pointer now at 50, the ring shows 120.
            currentRotation = targetRotation + (-1) * (startAngle - angle);

            // One wrap is enough, because the target lies in 0 to 360 and the swept angle between
            // two Atan2 results is smaller than 360 in size. For example, -20 becomes 340.
            if (currentRotation < 0f)
            {
                currentRotation += 360f;
            }
            else if (currentRotation >= 360f)
            {
                currentRotation -= 360f;
            }

            transform.rotation = Quaternion.Euler(0f, 0f, currentRotation);
        }
    }

    private void OnMouseDown()
    {
        if (Input.GetMouseButton(0) && isActive)
        {
            Vector3 startPoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            startAngle = (Mathf.Atan2(startPoint.y, startPoint.x) * Mathf.Rad2Deg);

            boardFirst.SetActive(true);
            if (boardSecond != null)
                boardSecond.SetActive(true);
            isSelected = true;
        }
    }

    private void OnMouseUp()
    {
        if(isSelected)
        {
            targetRotation = currentRotation;
            click = false;
            isSelected = false;
            savedRotation = currentRotation;
            boardFirst.SetActive(false);
            if (boardSecond != null)
                boardSecond.SetActive(false);

            // Since currentRotation is kept in 0 to 360, the lower test passes only below
            // snapThreshold. Anything above 350 also counts as solved, whatever the threshold.
            if (mosaicList is null)
            {
                if (currentRotation > 0f-snapThreshold && currentRotation < 0f+snapThreshold)
                { 
                    FinishCircle();
                }

                if (currentRotation > 350f)
                {
                    FinishCircle();
                }
            }
            else
            {
                // Any still-active ring in the list blocks solving, though the release still keeps
                // the new angle. An empty list behaves like no list.
                foreach (var ring in mosaicList)
                {
                    if (ring.isActive == true)
                    {
                        return;
                    }
                }

                if (currentRotation > 0f - snapThreshold && currentRotation < 0f + snapThreshold)
                {
                    FinishCircle();
                }

                if (currentRotation > 350f)
                {
                    FinishCircle();
                }
            }
        }
    }

    /// <summary>
    /// Snaps the ring to exactly zero and clears isActive, which stops Update and OnMouseDown from
    /// moving it again.
    /// </summary>
    private void FinishCircle()
    {
        MosaicController.Instance.AddCircle();
        transform.rotation = Quaternion.Euler(0f, 0f, 0f);
        isActive = false;
        AudioController.PlaySound(AudioKey.ColorComplete);
    }
}
