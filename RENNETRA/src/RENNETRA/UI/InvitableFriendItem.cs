/*
 * List entry for a Facebook friend who can be invited. Setting User refreshes the first name and
 * starts an avatar download. A download that finishes after the user has changed is ignored.
 * Clicking toggles the selection, shows or hides the check mark, and raises OnSelect with the new
 * state. Init creates the event and finds the child widgets, so it must run before User,
 * IsSelected or OnClick are used.
 */
using UnityEngine;
using RENNETRA.Services.Facebooks;
using Localizer = ManualSingletonMono<RENNETRALocalization>;
using UnityEngine.Events;

namespace RENNETRA.UI
{
    public class InvitableFriendItem: ComplexMonobehaviour
    {
        private UITexture _avatarTexture;
        private GameObject _selectedMark;
        private UILabel _name;

        private FacebookUser _user;

        public SelectEvent OnSelect { get; private set; }

        public class SelectEvent : UnityEvent<bool>
        {
            
        }
        public FacebookUser User {

            get
            {
                return _user;
            }
            set
            {
                // Assigning the same user again skips the refresh and the new download.
                if (_user == value)
                {
                    return;
                }
                _user = value;
                Refresh();
            }
        }

        private bool _isSelected = false;

        public bool IsSelected {
            get
            {
                return _isSelected;
            }
            set
            {
                // The check mark changes only when the value changes.
                if (_isSelected == value) return;
                _isSelected = value;
                _selectedMark.SetActive(_isSelected);
            }
        }
        public override void Init()
        {
            OnSelect = new SelectEvent();
            _avatarTexture = FindChild<UITexture>("@AvatarTexture");
            _selectedMark = this.FindChild("@CheckMark");
            _name = FindChild<UILabel>("@NameLabel");
            _selectedMark.SetActive(false);
        }

        public void OnClick()
        {
            // Listeners receive the state after the toggle.
            IsSelected = !IsSelected;
            OnSelect.Invoke(IsSelected);
        }

        public void Refresh()
        {
			if (_user != null) {
				_name.text = _user.FirstName;
				// Compared in the callback so that a late picture for a previous user is not
				// shown.
				FacebookUser lastUser = _user;
				LeanLoader.load( _user.Picture,
					new LLOptions().setOnLoad(delegate( Texture2D tex ) {
						if( _user != lastUser )
							return;
						if( tex == null )
							return; //没有下载到图片 do nothing 还是默认头像
						_avatarTexture.mainTexture = tex;
					} ).setUseFile( true ).setUseCache( true).setCacheLife(604800) );
			} else {
				// With no user, a placeholder name is shown and any previous texture is cleared.
				_name.text = "...";
				_avatarTexture.mainTexture = null;
			}
        }
    }
}
