/*
 * The level menu's paged scroll view. Going to another page raises onPageChange with its index.
 */
using System;
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public static Action<int> onPageChange;

    private int currentPage;

    // called by the page buttons
    public void SetPage(int page)
    {
        if (page == currentPage)
            return;
        currentPage = page;
        if (onPageChange != null)
            onPageChange(page);
    }
}
