/*
 * Base for social gaming back ends: every query and action is virtual and returns false unless
 * overridden, and protected upper-case hooks let subclasses report results. Three callback fields
 * track pending player, photo and score requests, one of each kind at a time; a BEGIN hook stores
 * the callback and an END hook calls and clears it. isAsyncOperationInProgress is recomputed from
 * whichever of the other callbacks are still held.
 */
using UnityEngine;
using System;

public abstract class SocialGamingSystem: MonoBehaviour {
	/// <summary>
	/// Null means no request of that kind is pending; a non-null value makes the matching BEGIN
	/// hook refuse a second one.
	/// </summary>
	Action<bool, string, SocialGaming.ScoreList> _getScoresAction;
	Action<bool, string, SocialGaming.PlayerList> _getPlayersAction;
	Action<bool, string, Texture2D> _getPlayerPhotoAction;
  //----
  public virtual string authenticatedPlayerAlias {
    get {
      return _authenticatedPlayerAlias;
    }
  }
  public virtual string authenticatedPlayerId {
    get {
      return _authenticatedPlayerId;
    }
  }
  public Action<bool> onInitialised;
  public Action<bool> onAuthenticated;
  protected string _authenticatedPlayerAlias;
  protected string _authenticatedPlayerId;
  //----

  public bool isAsyncOperationInProgress {
    get {
      return _isAsyncOperationInProgress;
    }
  }
  bool _isAsyncOperationInProgress;

  //----
  public bool isDummy {
    get {
      // Exact type test, so a subclass of DummySocialGaming does not count as dummy.
      return this.GetType() == (typeof(DummySocialGaming));
    }
  }

	public bool isInitialised {
		get { return _isInitialised; }
	}
	bool _isInitialised;

  virtual protected void Awake() {
  }

  /// <summary>
  /// Left null until a manager assigns it; SocialGamingManager assigns none to the
  /// DummySocialGaming it creates.
  /// </summary>
  public SocialGamingManager.Settings settings { get; set; }

	/// <summary>
	/// Passes the settings property, which SocialGamingManager assigns, to the protected virtual
	/// Init.
	/// </summary>
	public void Init() {
		Init(this.settings);
	}

	// Availability = had been initialised/enabled
	// Regardless of authenticated/signed in/logged-in/connected state
	public virtual bool IsAvailable() {
		return false;
	}

	// Authenticated-success = available + authenticated (signed in/logged-in/connected)
	public virtual bool IsAuthenticated() {
		return false;
	}

	// Show banner notification: 'achievement unlocked'
	public virtual bool EnableAchievementBanner() {
		return false;
	}

	public virtual bool ShowLeaderboard(string id, SocialGaming.LeaderboardTimeScope timeScope) {
		return false;
	}

	public virtual bool ShowAchievements() {
		return false;
	}

	public virtual bool GetPlayers(string[] playerIds, Action<bool, string, SocialGaming.PlayerList> action) {
		return false;
	}

	public virtual bool GetPlayerPhoto(string playerId, Action<bool, string, Texture2D> action) {
		return false;
	}

	public virtual bool GetScores(string id, SocialGaming.LeaderboardTimeScope timeScope, bool friendsOnly, int start, int end, Action<bool, string, SocialGaming.ScoreList> action) {
		return false;
	}

	public virtual bool ReportScore(string id, long score, ulong context)  {
		return false;
	}

	// 0..100
	public virtual bool ReportAchievement(string id, float percent) {
		return false;
	}

	protected virtual void Init(SocialGamingManager.Settings settings) {
	}

  protected void INIT(SocialGamingManager.Settings settings) {
  }

  protected void ON_INITIALISED(bool result) {
    // The flag is stored before the callback runs, so onInitialised handlers already see
    // isInitialised updated.
    _isInitialised = result;
    if (onInitialised != null)
      onInitialised(result);
  }

  protected void ON_AUTHENTICATED(bool isAuthenticated) {
    if (onAuthenticated != null)
      onAuthenticated(isAuthenticated);
  }

	protected void ENABLE_ACHIEVEMENT_BANNER() {
	}

  protected void SHOW_LEADERBOARD(string id, SocialGaming.LeaderboardTimeScope timeScope) {
  }

  protected void SHOW_ACHIEVEMENTS() {
	}

  protected void REPORT_SCORE(string id, long score, ulong context) {
	}

	protected void REPORT_ACHIEVEMENT(string id, float percent) {
	}

	protected bool GET_PLAYERS_BEGIN(string[] ids, Action<bool, string, SocialGaming.PlayerList> action) {
    // Set true even when the request is refused, which matches the state then, since a refusal
    // means a players request is already pending.
    _isAsyncOperationInProgress = true;

    if (_getPlayersAction == null) {
			string idsString = "";

			if (ids == null)
				idsString = "FRIENDS";
			else {
				foreach (string id in ids) {
					idsString += id;
					idsString += " ";
				}
			}

      this._getPlayersAction = action;
      return true;
    }

    return false;
  }

  protected void GET_PLAYERS_END(bool success, string s, SocialGaming.PlayerList list) {
    // Recomputed from the other two callbacks because this one is about to be cleared; for
    // example, with a score request still pending the flag stays true.
    _isAsyncOperationInProgress = _getScoresAction != null || _getPlayerPhotoAction != null;

    if (_getPlayersAction != null) {
      // The callback runs before the field is cleared, so a new players request started from
      // inside it is refused.
      _getPlayersAction(success, s, list);
      _getPlayersAction = null;
    }
  }

	protected bool GET_PLAYER_PHOTO_BEGIN(string id, Action<bool, string, Texture2D> action) {
		_isAsyncOperationInProgress = true;

		if (_getPlayerPhotoAction == null) {
			this._getPlayerPhotoAction = action;
			return true;
		}

		return false;
	}

	protected void GET_PLAYER_PHOTO_END(bool success, string s, Texture2D photo) {
		_isAsyncOperationInProgress = _getPlayersAction != null || _getScoresAction != null;

		if (_getPlayerPhotoAction != null) {
			_getPlayerPhotoAction(success, s, photo);
			_getPlayerPhotoAction = null;
		}
	}

	protected bool GET_SCORES_BEGIN(string id, SocialGaming.LeaderboardTimeScope timeScope, bool friendsOnly, int start, int end, Action<bool, string, SocialGaming.ScoreList> action) {
    _isAsyncOperationInProgress = true;

    // Returns false without replacing the stored callback, so the first caller keeps its result.
    if (_getScoresAction == null) {
      this._getScoresAction = action;
      return true;
    }

    return false;
  }

  protected void GET_SCORES_END(bool success, string s, SocialGaming.ScoreList list) {
    _isAsyncOperationInProgress = _getPlayersAction != null || _getPlayerPhotoAction != null;

    if (_getScoresAction != null) {
      _getScoresAction(success, s, list);
      _getScoresAction = null;
    }
  }
}
