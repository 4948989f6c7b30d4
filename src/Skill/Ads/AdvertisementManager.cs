/*
 * Downloads a remote XML list of promoted games, caches it and each game's images and movie on
 * disk, and picks one game at a time to advertise. Awake keeps a single persistent instance, loads
 * the cached list from file and the viewed-game set from PlayerPrefs, and calls Next to choose the
 * first game. Update starts the TryAgain coroutine whenever the retry timer runs out. TryAgain
 * swaps in a freshly downloaded list, deletes stale media of games whose version rose, fetches
 * missing assets, and rearms the timer if anything failed. The public display members all read
 * _ShowingGame, and OpenPage records that game as viewed.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Skill.Android;
using Skill.Framework;
using Skill.Framework.IO;
using Skill.Framework.Text;

namespace Skill.Ads
{
	//-----------------------------------------------
	public class AdvertisementManager : MonoBehaviour
	{
		//-----------------------------------------------
		public static AdvertisementManager Instance { get; private set; }
		/// <summary>
		/// PlayerPrefs key under which the viewed-games set is stored as XML text.
		/// </summary>
		const string ViewedGamesID = "MMADVViewedGAMES";
		/// <summary>
		/// PlayerPrefs key holding the index of the last shown game in the local list, so the next
		/// run resumes rotation after it.
		/// </summary>
		const string LASTVIEWEDKEY = "ADLASTVIEWEDKEY";


		//-----------------------------------------------
		public bool Persian = false;
		/// <summary>
		/// When true, IsGameIgnored stops hiding games already viewed; the app's own package is
		/// still always excluded.
		/// </summary>
		public bool ShowIgnored = false;

		//-----------------------------------------------
		public string PersianUrl = "http://gamedata-fa.example/gamedata/Adv/GameList.xml";
		public string EnglishUrl = "http://gamedata-en.example/gamedata/ad/GameList.xml";

		//-----------------------------------------------
		public bool Landscape = true;
		public bool Portrait = true;
		/// <summary>
		/// When true, each game is chosen at most once per run, tracked through _ShowedGames.
		/// </summary>
		public bool OnePerRun = true;

		public bool DownloadOnStart = true;
		/// <summary>
		/// Delay passed to _RetryTW.Begin after an attempt that did not complete, before Update
		/// launches the next one.
		/// </summary>
		public float RetryInterval = 200;

		//-----------------------------------------------
		bool _IsDownloading = false;
		/// <summary>
		/// Update checks this before launching an attempt; a coroutine already running is not
		/// interrupted by it.
		/// </summary>
		bool _StopDownload = false;
		/// <summary>
		/// Set to true at the start of each attempt and cleared by any failure; it decides whether
		/// the retry timer is rearmed.
		/// </summary>
		bool _IsDownloadCompleted = false;
		/// <summary>
		/// Gates download attempts: Update launches TryAgain once this timer is enabled and over.
		/// </summary>
		TimeWatch _RetryTW;

		//-----------------------------------------------
		GameList _NewGameList;
		/// <summary>
		/// The list that selection works on: loaded from the cached file at startup, replaced by
		/// _NewGameList after a download.
		/// </summary>
		GameList _LocalGameList;
		ViewedGames _ViewedGames;
		/// <summary>
		/// Games already chosen during this run, consulted only when OnePerRun is set.
		/// </summary>
		List<GameList.Game> _ShowedGames;
		GameList.Media _Media;
		/// <summary>
		/// The currently advertised game; null means nothing is ready to show.
		/// </summary>
		GameList.Game _ShowingGame;
		//-----------------------------------------------
		public void StopDownload()
		{
			_StopDownload = true;
		}
		//-----------------------------------------------
		public void StartDownload()
		{
			_StopDownload = false;
			// The timer is armed only when no attempt is running, so at most one TryAgain
			// coroutine exists at a time.
			if (!_IsDownloading)
				_RetryTW.Begin(1);
		}
		//-----------------------------------------------
		void Awake()
		{
			// Only the first instance survives scene loads; any later duplicate destroys its own
			// GameObject.
			if (Instance == null)
			{
				Instance = this;
				_IsDownloading = false;
				_LocalGameList = null;
				_ShowedGames = new List<GameList.Game>();
				DontDestroyOnLoad(gameObject);
				// LoadGameList already calls Next; because LoadViewedGames runs afterwards,
				// _ViewedGames is still null during that first selection, and FindGame then
				// reports no game as viewed.
				LoadGameList();
				LoadViewedGames();
			}
			else
				Destroy(gameObject);
		}
		//-----------------------------------------------
		void LoadGameList()
		{
			// With no cached file, or with one that fails to parse, there is no local list and the
			// stored last index is reset to -1.
			if (File.Exists(Utility.GameListSaveFilePath))
			{
				try
				{
					_LocalGameList = new GameList();
					PCSaveGame.LoadFromXmlFile(_LocalGameList, Utility.GameListSaveFilePath);
				}
				catch (Exception ex)
				{
					_LocalGameList = null;
					Debug.LogException(ex);
				}
			}

			if (_LocalGameList != null)
				FindMedia(_LocalGameList.Medias);

			if (_LocalGameList != null)
			{
				if (_LocalGameList.Games != null)
				{
					// Restores the last shown game so Next moves on to the one after it; for
					// example, a stored 2 in a five-game list sets Games[2], and Next starts its
					// search at index 3.
					int LastIndex = LastViewedIndex;
					if (LastIndex >= 0 && LastIndex < _LocalGameList.Games.Length)
						_ShowingGame = _LocalGameList.Games[LastIndex];
					else
						LastViewedIndex = -1;
					// Next also runs when the stored index was invalid; with _ShowingGame null it
					// takes the first ready game from the start.
					Next();
				}
			}
			else
				LastViewedIndex = -1;
		}
		//-----------------------------------------------
		void FindMedia(Skill.Ads.GameList.Media[] medias)
		{
			// Takes the first media entry whose package matches this app's bundle identifier and
			// whose language matches Persian; when none matches, _Media keeps its earlier value.
			if (medias != null && medias.Length > 0)
			{
				foreach (Skill.Ads.GameList.Media media in medias)
				{
					if (media.PackageName == Application.bundleIdentifier && media.Persian == Persian)
					{
						_Media = media;
						break;
					}
				}
			}
		}
		//-----------------------------------------------
		bool IsGameExistInMedia(string packageName)
		{
			// With no media entry every game is allowed; with one, only packages listed in its
			// Games pass, and an empty list allows none.
			if (_Media != null)
			{
				if (_Media.Games != null && _Media.Games.Length > 0)
				{
					for (int i = 0; i < _Media.Games.Length; i++)
						if (_Media.Games[i] == packageName && _Media.Persian == Persian)
							return true;

				}
				return false;
			}
			return true;
		}
		//-----------------------------------------------
		void LoadViewedGames()
		{
			// A missing or unparsable stored value is replaced by an empty set, which is written
			// back at once.
			_ViewedGames = new ViewedGames();
			if (PlayerPrefs.HasKey(ViewedGamesID))
			{
				try
				{
					string str = PlayerPrefs.GetString(ViewedGamesID);

					PCSaveGame.LoadFromXmlContent(_ViewedGames, str);
				}
				catch (Exception ex)
				{
					ResetViewedGames();
					Debug.LogException(ex);
				}
			}
			else
				ResetViewedGames();
		}
		//-----------------------------------------------
		public void ResetViewedGames()
		{
			// Clears the viewed history so games hidden by IgnoreIfViwed become eligible again,
			// and persists it; needs _ViewedGames, which LoadViewedGames creates.
			_ViewedGames.Games = new ViewedGames.Game[0];
			SaveViewedGames();
		}
		//-----------------------------------------------
		void SaveViewedGames()
		{
			if (_ViewedGames != null)
			{
				string str = PCSaveGame.SaveToXmlContent(_ViewedGames);
				PlayerPrefs.SetString(ViewedGamesID, str);
				// Flushes all PlayerPrefs, including the LastViewedIndex value, whose setter does
				// not save on its own.
				PlayerPrefs.Save();
			}
		}
		//-----------------------------------------------
		int LastViewedIndex
		{
			get
			{
				// Returns -1 when no index has been stored yet.
				if (PlayerPrefs.HasKey(LASTVIEWEDKEY))
					return PlayerPrefs.GetInt(LASTVIEWEDKEY);
				return -1;
			}
			set
			{
				PlayerPrefs.SetInt(LASTVIEWEDKEY, value);
			}
		}
		//-----------------------------------------------
		void Start()
		{
			// Begin(1) makes the first attempt start shortly after Start instead of waiting
			// RetryInterval.
			if (DownloadOnStart)
				_RetryTW.Begin(1);
		}
		//-----------------------------------------------
		void Update()
		{
			if (_RetryTW.IsEnabledAndOver && !_StopDownload && !_IsDownloading)
			{
				// Ending the timer before starting the coroutine keeps later frames from launching
				// a second attempt.
				_RetryTW.End();
				StartCoroutine(TryAgain());
			}
		}
		//-----------------------------------------------
		string GetUrl()
		{
			if (Persian)
				return PersianUrl;
			return EnglishUrl;
		}
		//-----------------------------------------------
		IEnumerator TryAgain()
		{
			// _IsDownloading stays true across every yield until the end, blocking new attempts.
			_IsDownloading = true;
			_IsDownloadCompleted = true;
			if (_NewGameList == null)
			{
				WWW gamelistWWW = new WWW(GetUrl());
				yield return gamelistWWW;
				if (gamelistWWW.isDone)
				{
					if (!string.IsNullOrEmpty(gamelistWWW.error))
					{
						print(gamelistWWW.error);
						_IsDownloadCompleted = false;
					}
					else if (gamelistWWW.bytesDownloaded > 0 && gamelistWWW.bytes != null)
					{
						try
						{
							// The XML is parsed before the old file is deleted, so a parse
							// exception leaves the previous cached file in place.
							string path = Utility.GameListSaveFilePath;
							_NewGameList = new GameList();
							PCSaveGame.LoadFromXmlContent(_NewGameList, gamelistWWW.text);
							var dir = Path.GetDirectoryName(path);
							if (!Directory.Exists(dir))
								Directory.CreateDirectory(dir);
							if (File.Exists(path))
								File.Delete(path);
							// Sorts by descending Priority through GameComparer, so priorities 1,
							// 5, 3 are stored as 5, 3, 1 and rotation starts with the highest.
							if (_NewGameList.Games.Length > 1)
								Skill.Framework.Utility.QuickSort(_NewGameList.Games, new GameComparer());

							// The sorted list is saved, so the next launch's LoadGameList sees the
							// same order and LastViewedIndex stays meaningful.
							PCSaveGame.SaveToXmlFile(_NewGameList, path);

						}
						catch (Exception ex)
						{
							Debug.LogException(ex);
							_NewGameList = null;
							_IsDownloadCompleted = false;
						}
					}
					else
						_IsDownloadCompleted = false;
				}
			}



			// A downloaded list replaces the local one only when it has at least one game.
			if (_NewGameList != null && _NewGameList.Games.Length > 0)
			{
				if (_LocalGameList != null)
				{

					// For each game present in both lists with a higher new Version, the cached
					// images and movie under the old ImageName are deleted so the asset loop below
					// fetches fresh copies.
					foreach (GameList.Game g in _NewGameList.Games)
					{
						var local = FindGame(_LocalGameList, g.PackageName);
						// ImageName comes from downloaded XML; only a single plain file name is
						// used to build the paths being deleted.
						if (local != null && local.Version < g.Version && IsPlainFileName(local.ImageName))
						{
							string portraitPath = Utility.GetPortraitImageFile(local.ImageName);
							string landscapePath = Utility.GetLandscapeImageFile(local.ImageName);
							string bannerPath = Utility.GetSmallBannerImageFile(local.ImageName);
							string moivePath = Utility.GetMovieFile(local.ImageName);
							if (File.Exists(portraitPath))
								File.Delete(portraitPath);
							if (File.Exists(landscapePath))
								File.Delete(landscapePath);
							if (File.Exists(bannerPath))
								File.Delete(bannerPath);
							if (File.Exists(moivePath))
								File.Delete(moivePath);
						}

					}

				}

				_LocalGameList = _NewGameList;
			}

			// Media is looked up again because the new list may carry different Medias entries.
			if (_LocalGameList != null)
				FindMedia(_LocalGameList.Medias);
			if (_LocalGameList != null && _LocalGameList.Games != null)
			{

				// Only games in the current language and allowed by the media entry get assets;
				// games whose ImageName is not a plain file name get none.
				foreach (GameList.Game g in _LocalGameList.Games)
				{
					if (g.Persian != Persian)
						continue;
					if (!IsGameExistInMedia(g.PackageName))
						continue;

					if (IsPlainFileName(g.ImageName))
					{
						string imageUrl = g.SmallBannerImageUrl;
						// Each asset is fetched only when its URL is set and its file is missing,
						// so a retry downloads just what failed earlier; downloads run one after
						// another, each across its own yield.
						if (!string.IsNullOrEmpty(imageUrl) && !File.Exists(Utility.GetSmallBannerImageFile(g.ImageName)))
						{
							WWW imageWWW = new WWW(imageUrl);
							yield return imageWWW;
							if (!string.IsNullOrEmpty(imageWWW.error))
							{
								print(imageWWW.error);
								_IsDownloadCompleted = false;
							}
							else
							{
								var oTexture = imageWWW.texture;

								if (oTexture != null)
								{
									if (!Utility.SaveTextureToFile(oTexture, Utility.GetSmallBannerImageFile(g.ImageName)))
										_IsDownloadCompleted = false;
									// The texture is destroyed after saving so the downloaded
									// image does not stay in memory.
									Destroy(oTexture);
								}
								else
									_IsDownloadCompleted = false;
							}

						}

						// Landscape and portrait images are fetched only when their flags are set.
						if (Landscape)
						{
							imageUrl = g.LandscapeImageUrl;
							if (!string.IsNullOrEmpty(imageUrl) && !File.Exists(Utility.GetLandscapeImageFile(g.ImageName)))
							{
								var imageWWW = new WWW(imageUrl);
								yield return imageWWW;
								if (!string.IsNullOrEmpty(imageWWW.error))
								{
									print(imageWWW.error);
									_IsDownloadCompleted = false;
								}
								else
								{
									var oTexture = imageWWW.texture;
									if (oTexture != null)
									{
										if (!Utility.SaveTextureToFile(oTexture, Utility.GetLandscapeImageFile(g.ImageName)))
											_IsDownloadCompleted = false;
										Destroy(oTexture);
									}
									else
										_IsDownloadCompleted = false;
								}

							}
						}
						if (Portrait)
						{
							imageUrl = g.PortraitImageUrl;
							if (!string.IsNullOrEmpty(imageUrl) && !File.Exists(Utility.GetPortraitImageFile(g.ImageName)))
							{
								WWW imageWWW = new WWW(imageUrl);
								yield return imageWWW;
								if (!string.IsNullOrEmpty(imageWWW.error))
								{
									print(imageWWW.error);
									_IsDownloadCompleted = false;
								}
								else
								{
									var oTexture = imageWWW.texture;
									if (oTexture != null)
									{
										if (!Utility.SaveTextureToFile(oTexture, Utility.GetPortraitImageFile(g.ImageName)))
											_IsDownloadCompleted = false;
										Destroy(oTexture);
									}
									else
										_IsDownloadCompleted = false;
								}
							}
						}
						string movieUrl = g.MovieUrl;
						if (!string.IsNullOrEmpty(movieUrl) && !File.Exists(Utility.GetMovieFile(g.ImageName)))
						{
							WWW movieWWW = new WWW(movieUrl);
							yield return movieWWW;
							if (!string.IsNullOrEmpty(movieWWW.error))
							{
								print(movieWWW.error);
								_IsDownloadCompleted = false;
							}
							else
							{
								// A movie response under 1024 bytes is dropped without marking
								// failure, so it does not by itself trigger a retry.
								if (movieWWW.bytes.Length >= 1024)
								{
									try
									{
										var moivePath = Utility.GetMovieFile(g.ImageName);
										if (File.Exists(moivePath))
											File.Delete(moivePath);
										File.WriteAllBytes(moivePath, movieWWW.bytes);
									}
									catch (Exception ex)
									{
										Debug.LogException(ex);
										_IsDownloadCompleted = false;
									}
								}
							}

						}
					}

				}

			}

			// Any failure rearms the timer with RetryInterval; success leaves it off until
			// StartDownload is called.
			if (!_IsDownloadCompleted)
				_RetryTW.Begin(RetryInterval, true);
			else
				print("Download Advertisments Completed");

			// Cleared at the very end so Update can start another attempt only after this one has
			// finished.
			_IsDownloading = false;
			yield return null;
		}
		//-----------------------------------------------
		static bool IsPlainFileName(string name)
		{
			// Rejects empty names, "." and "..", invalid file-name characters, and slashes or
			// colons; "a/b.png" fails, "b.png" passes.
			if (string.IsNullOrEmpty(name) || name == "." || name == "..")
				return false;
			if (name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0 || name.IndexOfAny(new char[] { '/', '\\', ':' }) >= 0)
				return false;
			return name == Path.GetFileName(name);
		}
		//-----------------------------------------------
		GameList.Game FindGame(GameList gl, string packageName)
		{
			// Assumes gl.Games is not null; returns the first game with the given package, or
			// null.
			foreach (GameList.Game g in gl.Games)
				if (g.PackageName == packageName)
					return g;
			return null;
		}
		//-----------------------------------------------
		ViewedGames.Game FindGame(string packageName)
		{
			// Looks in the viewed set; returns null when it or its array is missing.
			if (_ViewedGames != null && _ViewedGames.Games != null)
			{
				foreach (ViewedGames.Game g in _ViewedGames.Games)
					if (g.PackageName == packageName)
						return g;
			}
			return null;
		}
		//-----------------------------------------------
		bool IsGameIgnored(string packageName)
		{
			// The app's own package is always ignored. Otherwise a game is ignored only when
			// viewed, unless its entry has IgnoreIfViwed off or CheckInstall on; games missing
			// from the list fall through to the viewed check.
			if (packageName == Application.bundleIdentifier)
				return true;

			if (ShowIgnored)
				return false;
			if (_LocalGameList != null)
			{
				GameList.Game data = FindGame(_LocalGameList, packageName);
				if (data != null)
				{
					if (!data.IgnoreIfViwed || data.CheckInstall)
						return false;
				}
			}
			return FindGame(packageName) != null;
		}
		//-----------------------------------------------
		bool IsGameViewed(string packageName)
		{
			return FindGame(packageName) != null;
		}
		//-----------------------------------------------
		void SetAsViewed()
		{
			// Adds the shown game once by copying into a new array one longer, then persists; a
			// game already recorded is left as is.
			if (_ShowingGame == null)
				return;
			if (IsGameViewed(_ShowingGame.PackageName))
				return;

			if (_ViewedGames != null)
			{
				if (_ViewedGames.Games == null)
					_ViewedGames.Games = new ViewedGames.Game[0];
				var oOlds = _ViewedGames.Games;
				ViewedGames.Game[] News = new ViewedGames.Game[oOlds.Length + 1];
				Array.Copy(oOlds, News, oOlds.Length);
				News[News.Length - 1] = new ViewedGames.Game { PackageName = _ShowingGame.PackageName };
				_ViewedGames.Games = News;
				SaveViewedGames();
			}
		}
		//-----------------------------------------------
		public void Next()
		{
			// Moves _ShowingGame to the next ready game, wrapping around the list, and records the
			// choice.
			if (_LocalGameList == null || _LocalGameList.Games == null || _LocalGameList.Games.Length == 0)
				return;
			if (_ShowingGame != null)
			{
				var oLastShowingGame = _ShowingGame;

					// A negative index is clamped to 0, so the search then starts from index 1.
					int index = Mathf.Max(0, Skill.Framework.Utility.IndexOf(_LocalGameList.Games, _ShowingGame));
					int nextIndex = index + 1;
					if (nextIndex >= _LocalGameList.Games.Length)
						nextIndex = 0;
					// Visits every other index at most once; with four games and index 2 it checks
					// 3, 0 and 1, then stops.
					while (nextIndex != index)
					{
						GameList.Game nextGame = _LocalGameList.Games[nextIndex];
						if (IsGameReadyToShow(nextGame))
						{
							_ShowingGame = nextGame;
							break;
						}
						nextIndex++;
						if (nextIndex >= _LocalGameList.Games.Length)
							nextIndex = 0;
					}
					// When no other game was ready, the previous game stays selected without being
					// checked again; a newly chosen game has already passed IsGameReadyToShow.
					if (oLastShowingGame != _ShowingGame)
					{
						if (!IsGameReadyToShow(_ShowingGame))
							_ShowingGame = null;
					}

			}
			else
			{
				// With nothing showing, the first ready game from the start of the list is taken.
				for (int i = 0; i < _LocalGameList.Games.Length; i++)
				{
					if (IsGameReadyToShow(_LocalGameList.Games[i]))
					{
						_ShowingGame = _LocalGameList.Games[i];
						break;
					}
				}
			}


			// Recording the game makes IsGameReadyToShow skip it for the rest of this run.
			if (OnePerRun)
				if (_ShowingGame != null)
				{
					if (!_ShowedGames.Contains(_ShowingGame))
						_ShowedGames.Add(_ShowingGame);
				}
			// Stores the index so the next launch resumes rotation after this game.
			if (_ShowingGame != null)
				LastViewedIndex = Skill.Framework.Utility.IndexOf(_LocalGameList.Games, _ShowingGame);
		}
		//-----------------------------------------------
		bool IsGameReadyToShow(GameList.Game game)
		{
			// Checks language, media, ignore rules, the per-run limit and, where AndroidUtil
			// exists, installation for CheckInstall games; the image for the current orientation
			// must already be cached, so games whose downloads failed are skipped.
			if (game.Persian != Persian)
				return false;
			if (!IsGameExistInMedia(game.PackageName))
				return false;
			if (IsGameIgnored(game.PackageName))
				return false;
			if (this.OnePerRun)
				if (_ShowedGames.Contains(game))
					return false;
			if (game.CheckInstall && AndroidUtil.Instance != null && AndroidUtil.Instance.PackageExists(game.PackageName))
				return false;

			if (Utility.IsPortrait && !File.Exists(Utility.GetPortraitImageFile(game.ImageName)))
			{
				return false;
			}
			if (Utility.IsLandscape && !File.Exists(Utility.GetLandscapeImageFile(game.ImageName)))
			{
				return false;
			}
			return true;
		}
		//-----------------------------------------------
		public bool IsAvailable
		{
			get { return _ShowingGame != null; }
		}
		//-----------------------------------------------
		public bool HasMovie
		{
			get
			{
				// True only when the game has a movie URL and its file is already cached.
				if (_ShowingGame != null &&
					!string.IsNullOrEmpty(_ShowingGame.MovieUrl))
				{
					var moivePath = Utility.GetMovieFile(_ShowingGame.ImageName);
					if (File.Exists(moivePath))
						return true;
				}
				return false;
			}
		}
		//-----------------------------------------------
		public void PlayMovie()
		{
			if (_ShowingGame != null &&
				!string.IsNullOrEmpty(_ShowingGame.MovieUrl))
			{
				var moivePath = Utility.GetMovieFile(_ShowingGame.ImageName);
				// Playback controls are hidden while the game is not yet viewed, and minimal once
				// it has been.
				if (File.Exists(moivePath))
					Handheld.PlayFullScreenMovie(moivePath, Color.black,
						IsGameViewed(_ShowingGame.PackageName) ? FullScreenMovieControlMode.Minimal : FullScreenMovieControlMode.Hidden,
						FullScreenMovieScalingMode.AspectFit);

			}
		}
		//-----------------------------------------------
		public Texture2D GetGameImage()
		{
			// Tries the image for the current orientation, then the other orientation if its flag
			// is set, then the small banner; AdvertisementPage.Hide destroys the returned texture.
			if (_ShowingGame != null)
			{
				Texture2D texture = null;
				if (Utility.IsLandscape)
				{
					texture = Utility.LoadTexture(Utility.GetLandscapeImageFile(_ShowingGame.ImageName));
					if (texture == null && Portrait)
						texture = Utility.LoadTexture(Utility.GetPortraitImageFile(_ShowingGame.ImageName));
				}
				else
				{
					texture = Utility.LoadTexture(Utility.GetPortraitImageFile(_ShowingGame.ImageName));
					if (texture == null && Landscape)
						texture = Utility.LoadTexture(Utility.GetLandscapeImageFile(_ShowingGame.ImageName));
				}

				if (texture == null)
					texture = GetSmallBannerImage();

				return texture;
			}
			else
				return null;
		}
		//-----------------------------------------------
		public Texture2D GetSmallBannerImage()
		{
			if (_ShowingGame != null)
				return Utility.LoadTexture(Utility.GetSmallBannerImageFile(_ShowingGame.ImageName));
			else
				return null;
		}
		//-----------------------------------------------
		public string GameTitle
		{
			get
			{
				// Titles flagged Pinglish are converted with Persian.Convert before display; a
				// missing title gives an empty string.
				if (_ShowingGame != null && !string.IsNullOrEmpty(_ShowingGame.Title))
				{
					if (_ShowingGame.Pinglish)
						return Skill.Framework.Text.Persian.Convert(_ShowingGame.Title);
					return _ShowingGame.Title;
				}
				return string.Empty;
			}
		}
		//-----------------------------------------------
		public string GameDescription
		{
			get
			{
				if (_ShowingGame != null && !string.IsNullOrEmpty(_ShowingGame.Description))
				{
					if (_ShowingGame.Pinglish)
						return Skill.Framework.Text.Persian.Convert(_ShowingGame.Description);
					return _ShowingGame.Description;
				}
				return string.Empty;
			}
		}
		//-----------------------------------------------
		public void OpenPage()
		{
			// Opens the developer page, the global page, or the store page when the game is
			// flagged for the device's market, else the global page; without AndroidUtil it opens
			// the webpage or the product page.
			if (_ShowingGame != null)
			{
				if (AndroidUtil.Instance != null)
				{
					if (_ShowingGame.ShowDeveloperPage)
						AndroidUtil.Instance.OpenDeveloperPage(_ShowingGame.DeveloperName);
					else if (_ShowingGame.GlobalMarket)
						AndroidUtil.Instance.OpenPageGlobal(_ShowingGame.PackageName);
					else
					{
						if (
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.Bazzar && _ShowingGame.Bazaar) ||
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.Myket && _ShowingGame.Myket) ||
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.Cando && _ShowingGame.Cando) ||
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.IranApps && _ShowingGame.IranApps) ||
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.Jhoobin && _ShowingGame.Jhoobin) ||
							(AndroidUtil.Instance.Market == AndroidUtil.MarketType.GooglePlay && _ShowingGame.GooglePlay)
							)
							AndroidUtil.Instance.OpenPage(_ShowingGame.PackageName);
						else
							AndroidUtil.Instance.OpenPageGlobal(_ShowingGame.PackageName);
					}
				}
				else if (!string.IsNullOrEmpty(_ShowingGame.Webpage))
					Application.OpenURL(_ShowingGame.Webpage);
				else
					ShowProductsPage();
			}
			else
				ShowProductsPage();
			// Runs on every path, marking the shown game viewed even when only the product page
			// opened.
			SetAsViewed();
		}
		//-----------------------------------------------
		public void ShowProductsPage()
		{
			// The Persian page is used only when Persian is set and that page exists; otherwise
			// the English page is opened if set.
			if (_LocalGameList != null)
			{
				if (Persian && !string.IsNullOrEmpty(_LocalGameList.ProductPageFa))
					Application.OpenURL(_LocalGameList.ProductPageFa);
				else if (!string.IsNullOrEmpty(_LocalGameList.ProductPageEn))
					Application.OpenURL(_LocalGameList.ProductPageEn);

			}
		}
		//-----------------------------------------------
		class GameComparer : IComparer<GameList.Game>
		{
			public int Compare(GameList.Game x, GameList.Game y)
			{
				// Comparing y to x reverses the order, so higher Priority sorts first.
				return y.Priority.CompareTo(x.Priority);
			}
		}
	}
}
