// Stand-in for the ScrollSnapRect paged scroll list: the page the list is snapped to. The host sets
// it where a swipe would.
using UnityEngine;

public class ScrollSnapRect : MonoBehaviour
{
    public int _currentPage;
}
