/*
 * Shows Facebook invitable friends in pages of 8 with selectable items and sends game invites to
 * the selected users. Three page objects form a carousel, with the current one centered and the
 * others 750 units to each side. The page buttons tween two of them and then rotate the
 * references, so the same objects are reused. After each move, Refresh fills the current page and
 * then its neighbours, polling the friends service until the needed range is cached. Selections
 * live in _selectedUsers, keyed by user, so they survive paging.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using RENNETRA.Services.Facebooks;
using DG.Tweening;
using UnityEngine;

namespace RENNETRA.UI
{

    public class InvitableFriendsList : ComplexMonobehaviour
    {
        private const float ANIMATION_DURATION = 0.5f;
        private const int PAGE_WIDTH = 750;
        private const int PAGE_SIZE = 8;

        /// <summary>
        /// Item slots for each page object, keyed by the GameObject so the slots follow a page when
        /// the prev/current/next references rotate.
        /// </summary>
        private Dictionary<GameObject, InvitableFriendItem[]> _pageItems = 
            new Dictionary<GameObject, InvitableFriendItem[]>();

        /// <summary>
        /// Selection state for each user, kept apart from the recycled slots; a user absent from it
        /// shows unselected.
        /// </summary>
        private Dictionary<FacebookUser, bool> _selectedUsers = 
            new Dictionary<FacebookUser, bool>();

        private BCDXUIReferrer _controller;

        #region Prefab items

        private GameObject _itemsContainer;
        private GameObject _itemTemplate;
        private UIEventTrigger _btnNext;
        private UIEventTrigger _btnPrev;
        private GameObject _btnInvite;

        private GameObject _pagePrev;
        private GameObject _pageCurrent;
        private GameObject _pageNext;

        private GameObject _emptyFriendsText;

        #endregion

        private Vector3 _currentPagePosition;
       
        /// <summary>
        /// Set while a slide animation or a refresh runs, so page clicks are ignored until both
        /// finish.
        /// </summary>
        private bool _lockSwitchingPage = false;
        private int _currentPageIndex = 0; 
        private bool _isInitSelectedFriends = false;

        public override void Init()
        {
            _controller = GetComponentInParent<BCDXUIReferrer>();

            _itemsContainer = FindChild("@ItemsContainer");
            _btnPrev = FindChild<UIEventTrigger>("@BtnPrev");
            _btnNext = FindChild<UIEventTrigger>("@BtnNext");
            _btnInvite = FindChild("@BtnInvite");

            _emptyFriendsText = FindChild("@EmptyFriendsText");

            // Cloned once for every slot, giving 3 pages × 8 = 24 clones, each activated
            // explicitly.
            _itemTemplate = FindChild("@@ItemTemplate");

            _pagePrev = FindChild("@PagePrev");
            _pageCurrent = FindChild("@PageCurrent");
            _pageNext = FindChild("@PageNext");

            _currentPagePosition = _pageCurrent.transform.localPosition;

            AddItemsToPage(_pagePrev);
            AddItemsToPage(_pageCurrent);
            AddItemsToPage(_pageNext);

            RelayoutPages();
        }

        private void AddItemsToPage(GameObject page)
        {
            var items = new InvitableFriendItem[PAGE_SIZE];
            for (int i = 0; i < PAGE_SIZE; i++)
            {
                var item = GameObject.Instantiate(_itemTemplate);
                item.name = "Item " + i;
                item.transform.SetParent(page.transform, false);
                item.SetActive(true);

                var invitableFriendItem = item.GetComponent<InvitableFriendItem>();
                // The listener reads the slot's current User when it fires, so it stays correct
                // after the slot is refilled; blank slots record nothing.
                invitableFriendItem.OnSelect.AddListener((isSelect) =>
                {
                    if (invitableFriendItem.User != null)
                    {
                        _selectedUsers[invitableFriendItem.User] = isSelect;
                    }
                });

                items[i] = invitableFriendItem;
            }

            _pageItems[page] = items;
        }

        private void RelayoutPages()
        {
            // With the center at x = 0 the pages sit at -750, 0 and 750; run after every rotation
            // so the page that wrapped around jumps to its new side without animating.
            _pagePrev.transform.localPosition = new Vector3(_currentPagePosition.x - PAGE_WIDTH, _currentPagePosition.y, _currentPagePosition.z);
            _pageCurrent.transform.localPosition = _currentPagePosition;
            _pageNext.transform.localPosition = new Vector3(_currentPagePosition.x + PAGE_WIDTH, _currentPagePosition.y, _currentPagePosition.z);
        }

        public void NextPageBtnClick()
        {
            if (_lockSwitchingPage) return;
            // Once the service has loaded every friend, moving on needs cached data for the next
            // page; while loading continues the move is allowed and Refresh fetches the data.
            if (FacebookServices.Friends.InvitableFriendsFinished)
            {
                if (!FacebookServices.Friends.IsInvitableFriendsCached(_currentPageIndex + 1, PAGE_SIZE))
                {
                    return;
                }
            }

            _lockSwitchingPage = true;
            // Only the current and next pages tween; the previous page is off-screen and is moved
            // by RelayoutPages once the slide completes.
            _pageNext.transform.DOLocalMoveX(_currentPagePosition.x, ANIMATION_DURATION).SetEase(Ease.OutQuad);
            _pageCurrent.transform.DOLocalMoveX(_currentPagePosition.x - PAGE_WIDTH, ANIMATION_DURATION).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                // The old previous page becomes the new next page, so only three page objects ever
                // exist.
                var temp = _pagePrev;
                _pagePrev = _pageCurrent;
                _pageCurrent = _pageNext;
                _pageNext = temp;
                _currentPageIndex++;

                RelayoutPages();
                Refresh();
                _lockSwitchingPage = false;
            });
        }

        public void PrevPageBtnClick()
        {
            if (_lockSwitchingPage) return;
            if (_currentPageIndex <= 0) return;
            _lockSwitchingPage = true;
            _pagePrev.transform.DOLocalMoveX(_currentPagePosition.x, ANIMATION_DURATION).SetEase(Ease.OutQuad);
            _pageCurrent.transform.DOLocalMoveX(_currentPagePosition.x + PAGE_WIDTH, ANIMATION_DURATION).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                var temp = _pageNext;
                _pageNext = _pageCurrent;
                _pageCurrent = _pagePrev;
                _pagePrev = temp;
                _currentPageIndex--;

                RelayoutPages();
                Refresh();
                _lockSwitchingPage = false;
            });
        }

        public void Refresh()
        {
            // Started by method name; each call starts another run of the coroutine.
            StartCoroutine("RefreshCoroutine");
        }

        private IEnumerator RefreshCoroutine()
        {
            // The lock also covers loading, so pages cannot move while their data is being filled.
            _lockSwitchingPage = true;
            var fbService = FacebookServices.Friends;
            bool isCanceled = false;
            if (fbService.InvitableFriends.Count == 0)
            {
                _pageCurrent.SetActive(false);
                _btnNext.gameObject.SetActive(false);
                _btnPrev.gameObject.SetActive(false);
                _btnInvite.gameObject.SetActive(false);
            }
            _emptyFriendsText.SetActive(false);

            isCanceled = false;
            // Each pass issues another request and waits one second. Polling stops once the page
            // is cached, the service has loaded every friend, or a callback reports Failed or
            // Cancel. The callback sets isCanceled through the closure and may arrive after the
            // wait.
            while (!isCanceled && !fbService.IsInvitableFriendsCached(_currentPageIndex, PAGE_SIZE) && !fbService.InvitableFriendsFinished)
            {
                _controller.EnableWaiting(true);
                fbService.RequestInvitableFriends((err, r) =>
                {
                    if (r == FacebookApiResult.Failed || r == FacebookApiResult.Cancel)
                    {
                        isCanceled = true;
                    }
                });
                yield return new WaitForSeconds(1);
            }
            // On failure the waiting indicator is cleared and the neighbouring pages are not
            // filled.
            if (isCanceled)
            {
                _controller.EnableWaiting(false);
                _lockSwitchingPage = false;
                yield break;
            }

            // Only on the first refresh that gets this far, the call passes page 0 with size
            // min(count, 24), three pages' worth, and those users start selected; 10 loaded
            // friends gives 10. Later choices by the player are kept.
            if (!_isInitSelectedFriends)
            {
                _isInitSelectedFriends = true;
                var friendsTop = fbService.GetInvitableFriends(0, Mathf.Min(fbService.InvitableFriends.Count, PAGE_SIZE * 3));
                foreach (var item in friendsTop)
                {
                    _selectedUsers[item] = true;
                }
            }

            var currFriends = fbService.GetInvitableFriends(_currentPageIndex, PAGE_SIZE);
            SetPageData(_pageCurrent, currFriends);

            _controller.EnableWaiting(false);
            if (currFriends != null && currFriends.Length > 0)
            {
                _pageCurrent.SetActive(true);
                _btnInvite.SetActive(true);
            }
            else
            {
                // An empty array hides all 8 slots, so the page shows only the empty-friends text.
                _pageCurrent.SetActive(true);
                _emptyFriendsText.SetActive(true);
            }

            #region Prev
            if (_currentPageIndex > 0)
            {
                // Blanked first so users left from before the rotation are not shown while it
                // loads.
                SetPageData(_pagePrev, null);

                isCanceled = false;
                while (!isCanceled && !fbService.IsInvitableFriendsCached(_currentPageIndex - 1, PAGE_SIZE) && !fbService.InvitableFriendsFinished)
                {
                    fbService.RequestInvitableFriends((err, r) =>
                    {
                        if (r == FacebookApiResult.Failed || r == FacebookApiResult.Cancel)
                        {
                            isCanceled = true;
                        }
                    });
                    yield return new WaitForSeconds(1);
                }
                if (!isCanceled)
                {
                    var friendsPrev = fbService.GetInvitableFriends(_currentPageIndex - 1, PAGE_SIZE);
                    SetPageData(_pagePrev, friendsPrev);
                    // Shown only when the page to the left has users; on failure the button keeps
                    // its earlier state.
                    _btnPrev.gameObject.SetActive(friendsPrev != null && friendsPrev.Length > 0);
                }
            }
            #endregion

            #region Next
            // Always blanked and reloaded, because after a forward move this page object still
            // holds the users from two pages back.
            SetPageData(_pageNext, null);

            isCanceled = false;
            while (!isCanceled && !fbService.IsInvitableFriendsCached(_currentPageIndex + 1, PAGE_SIZE) && !fbService.InvitableFriendsFinished)
            {
                fbService.RequestInvitableFriends((err, r) =>
                {
                    if (r == FacebookApiResult.Failed || r == FacebookApiResult.Cancel)
                    {
                        isCanceled = true;
                    }
                });
                yield return new WaitForSeconds(1);
            }
            if (!isCanceled)
            {
                var friendsNext = fbService.GetInvitableFriends(_currentPageIndex + 1, PAGE_SIZE);
                SetPageData(_pageNext, friendsNext);
                // The next button disappears at the end of the list once loading has finished and
                // the following page is empty.
                _btnNext.gameObject.SetActive(friendsNext != null && friendsNext.Length > 0);
            }
            #endregion

            _lockSwitchingPage = false;
        }

        private void SetPageData(GameObject page, FacebookUser[] friends)
        {
            var items = _pageItems[page];

            // Null fills placeholders: all 8 slots visible, empty and unselected.
            if (friends == null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].gameObject.SetActive(true);
                    items[i].IsSelected = false;
                    items[i].User = null;
                }
            }
            else
            {
                // Friends past 8 are ignored; with 3 friends, slots 0–2 are filled and slots 3–7
                // are hidden by the second loop.
                int itemSize = Mathf.Min(items.Length, friends.Length);
                int i = 0;

                for (i = 0; i < itemSize; i++)
                {
                    FacebookUser friend = friends[i];
                    items[i].gameObject.SetActive(true);

                    items[i].User = friend;
                    if (friend != null)
                    {
                        items[i].IsSelected = _selectedUsers.ContainsKey(friend) ? _selectedUsers[friends[i]] : false;
                    }
                    else
                    {
                        items[i].IsSelected = false;
                    }
                }
                for (; i < items.Length; i++)
                {
                    items[i].gameObject.SetActive(false);
                }
            }
        }

        #region UI event

        public void OnInviteFriendsClick()
        {
            Debug.LogError("Invites friends");
            // send multiple game request
            var selectedIds = _selectedUsers.Where(u => u.Value).Select(u => u.Key.Id).ToList();
            // With no user marked true, a message is shown and no request is sent.
            if (selectedIds == null || selectedIds.Count == 0)
            {
                BCDXGUIMessageDialog.Show((result) => { return true; }, ManualSingletonMono<RENNETRALocalization>.instance.GetString(RENNETRAStringConst.FBINVITE_NO_FRIENDS_SELECTED), string.Empty, RENNETRAMessageBoxButtons.OK);
                return;
            }
            FacebookServices.GameRequests.SendInviteGameRequest(selectedIds, (ex, result) =>
            {
                // The result box appears whether the request succeeded or failed, and the
                // selection is left unchanged.
                FacebookService.ShowResultMessageBox(RENNETRAStringConst.FB_INVITE_SUCCESS, result, ex);
            });
        }

        #endregion
    }
}
