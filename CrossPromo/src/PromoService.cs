/*
 * Decides at startup whether to show a saved cross promo and whether to ask the server for a new
 * one. Init loads saved promo data, drops it if it was requested in another language, and compares
 * the saved last-request time with a delay; if neither a valid promo nor a due request exists it
 * returns early. Otherwise it builds instance info, with editor test overrides, and one provider
 * that both the panel and the new request use. A valid promo is decoded into a sprite and shown in
 * a panel under the given parent before any new request is sent.
 */
using System;
using UnityEngine;

namespace CrossPromo
{
	public class PromoService
	{
		private const int minTextureDimensionX = 2;
		private const int minTextureDimensionY = 2;

		private readonly CrossPromoSettings settings;
		private readonly PromoPanel panelPrefab;
		private readonly RectTransform panelParent;

		public PromoService(CrossPromoSettings settings, PromoPanel panelPrefab, RectTransform panelParent)
		{
			this.settings = settings;
			this.panelPrefab = panelPrefab;
			this.panelParent = panelParent;
			// The debug level is set through the type, so it applies to all PromoDebug logging,
			// not just this service.
			PromoDebug.DebugLevel = settings.DebugLevel;
		}

		public void Init(SystemLanguage language, GamePlatform platform)
		{
			PromoSaveLoad saveLoad = new();
			PromoData promoData = saveLoad.LoadPromoData();
			bool isPromoDataValid = IsPromoDataValid(language, promoData, saveLoad);
			bool isTimeToRequestNewPromo = IsTimeToRequestPromo(platform, saveLoad);
			if (!isPromoDataValid && !isTimeToRequestNewPromo)
			{
				return;
			}

			// Zero is sent as the promo id when no valid saved promo exists.
			int promoId = isPromoDataValid ? promoData.PromoId : 0;
			InstanceInfo instanceInfo = BuildInstanceInfo(language, platform, promoId);
			PromoProvider provider = new(settings.ConnectionSettings, instanceInfo);

			if (isPromoDataValid)
			{
				InstantiatePromo(saveLoad, promoData, provider);
			}

			if (isTimeToRequestNewPromo)
			{
				provider.RequestPromo(saveLoad);
			}
		}

		private bool IsPromoDataValid(SystemLanguage language, PromoData promoData, PromoSaveLoad saveLoad)
		{
			if (promoData == null)
			{
				return false;
			}

			if (promoData.RequestLanguage != language)
			{
				saveLoad.ClearPromoData();
				return false;
			}

			return true;
		}

		private bool IsTimeToRequestPromo(GamePlatform platform, PromoSaveLoad saveLoad)
		{
			long lastTicks = saveLoad.LoadLastRequestTicks();
			long delay = platform == GamePlatform.UnityEditor ? settings.TestSettings.TestCheckPromoDelayInTicks : settings.DefaultCheckPromoDelayInTicks;
			// With the default delay of 10 days (8,640,000,000,000 ticks), a request made 3 days
			// ago gives a smaller difference, so no new request is due; in the editor the test
			// delay is used instead.
			if (DateTime.Now.Ticks - lastTicks < delay)
			{
				return false;
			}

			// The timestamp is saved as soon as a request is judged due, before
			// provider.RequestPromo runs.
			saveLoad.SaveLastRequestTicks(DateTime.Now.Ticks);
			return true;
		}

		private InstanceInfo BuildInstanceInfo(SystemLanguage language, GamePlatform platform, int promoId)
		{
			string projectId = Application.productName;
			string projectVersion = Application.version;
			// Test platform and project name only replace the real values when running in the
			// editor and when they are set.
			if (platform == GamePlatform.UnityEditor)
			{
				if (settings.TestSettings.TestPlatform != GamePlatform.None)
				{
					platform = settings.TestSettings.TestPlatform;
				}

				if (!string.IsNullOrWhiteSpace(settings.TestSettings.TestProjectName))
				{
					projectId = settings.TestSettings.TestProjectName;
				}
			}

			return new InstanceInfo
			{
				Version = settings.Version,
				ProjectId = projectId,
				ProjectVersion = projectVersion,
				Language = language,
				Platform = platform,
				PromoId = promoId
			};
		}

		private void InstantiatePromo(PromoSaveLoad saveLoad, PromoData data, PromoProvider provider)
		{
			if (!panelParent)
			{
				PromoDebug.LogError("Failed to instantiate Promo, parent transform is null.");
				return;
			}

			PromoContent content;
			// Data whose image cannot be decoded is cleared, so it is not tried again on the next
			// launch.
			if (!TryToBuildPromoContent(data, out content))
			{
				saveLoad.ClearPromoData();
				return;
			}

			PromoPanel panel = UnityEngine.Object.Instantiate(panelPrefab, panelParent);
			panel.Init(content, provider);
		}

		private bool TryToBuildPromoContent(PromoData data, out PromoContent content)
		{
			content = null;

			// The 2x2 size is only a starting size; LoadImage resizes the texture to the decoded
			// image.
			Texture2D texture = new(minTextureDimensionX, minTextureDimensionY);
			try
			{
				if (!texture.LoadImage(data.ImageData))
				{
					PromoDebug.LogWarning("Failed to load image data into texture.");
					// The texture is destroyed on each failure path so that no unused texture is
					// left behind.
					UnityEngine.Object.Destroy(texture);
					return false;
				}
			}
			catch (Exception e)
			{
				PromoDebug.LogWarning("Error loading texture: " + e.Message);
				UnityEngine.Object.Destroy(texture);
				return false;
			}

			// The sprite covers the whole texture with its pivot at the centre.
			Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
			content = new PromoContent(sprite, data);
			return true;
		}
	}
}
