/*
 * Keeps two money pools: an uncollected kitty that AddToKitty grows, and spendable cash, plus a
 * piggy-bank total that spending feeds. Start loads all three from SaveDataManager. Collecting
 * moves the kitty into cash, possibly through a popup or interstitial, applies the purchased
 * multiplier, and saves both pools. GetStringAmount shows amounts as short strings such as 1.23M.
 * The animation coroutines read their starting value as soon as they start, so callers start them
 * before changing the field. A separate coroutine loop jiggles the collect button on a timer.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UI;
using UnityEngine;
using UnityEngine.UI;
using Core.Analytics;
using Core.Utils;
using Core.Ads;
using Core.Audio;
using Core.Events;
using Evrario.Market;
using Evrario.Utils;
using IdleFishingServerObjects;
using Core;

public class Kitty : MonoSingleton<Kitty>
{
    const string ANIM_DEFAULT = "Default";
    const string ANIM_TALLYDOWN = "TallyDown";
    const string ANIM_COLLECTJIGGLE = "CollectJiggle";
    const string ANIM_COLLECTBUTTONDEFAULT = "CollectButtonDefault";

    const float PURCHASE_FEEDBACK_TIMER = 2f;
    const float COLLECT_ANIM_DELAY = 0.75f;
    const float COUNTDOWN_ANIM_DURATION = 0f;
    const float END_PARTICE_SIZE = 2.57f;
    const float PARTICE_SIZE_RANDOM_SCALAR = 0.1f;
    const float FONT_SIZE_PERCENT = 0.75f;

    [SerializeField] Text m_kittyAmountUI;
    [SerializeField] Text m_cashUI;
    [SerializeField] Button m_collectButton;
    [SerializeField] Text m_cashUIKittyAmount;
    [SerializeField] Text m_multiplierText;
    [SerializeField] GameObject m_multiplierBadge;
    [SerializeField] UIAnimator m_cashUIKittyAnimator;
    [SerializeField] Transform m_container;

    [Header("Collect Button")]
    [SerializeField] UIAnimator m_collectButtonAnim;


    const ulong QUINTILLIONS = 999999999999999999;
    const ulong QUADRILLIONS = 999999999999999;
    const ulong TRILLIONS = 999999999999;
    const ulong BILLIONS = 999999999;
    const ulong MILLIONS = 999999;
    const ulong THOUSANDS = 999;
    /// <summary>
    /// Suffixes for 10^3 through 10^15, one per group of three digits; larger amounts use two
    /// letters from m_alphabet instead.
    /// </summary>
    readonly char[] m_denominators = { 'K', 'M', 'B', 'T', 'Q' };
    /// <summary>
    /// Filled with 'A' to 'Z' in Init; GetStringAmount needs it for amounts of 19 or more digits.
    /// </summary>
    char[] m_alphabet = null;
    /// <summary>
    /// Scratch value reused by Lerp to hold the whole-number percentage.
    /// </summary>
    BigInteger m_delta = new BigInteger();

    /// <summary>
    /// Running cash count-up started by AddToCash; SpendAmount stops it before starting its own so
    /// two animations don't write the cash label at once.
    /// </summary>
    Coroutine m_coinAnim = null;
    Coroutine m_jiggleAnimation = null;

    /// <summary>
    /// Null until Start loads them; HandlePrePause checks for null so a pause before loading writes
    /// nothing.
    /// </summary>
    BigInteger m_kitty = null;
    /// <summary>
    /// GetPiggyBankKitty can load this early, which is why Start only loads it while still null.
    /// </summary>
    BigInteger m_piggyBankKitty = null;
    BigInteger m_cash = null;

    /// <summary>
    /// Product of the purchased x2/x4/x8 boosts; AddToCash scales every amount by it.
    /// </summary>
    int m_multiplier = 1;
    public int Multiplier { get { return m_multiplier; } }

    /// <summary>
    /// Seconds the collect button has been disabled; compared with collectButtonTimeout, which is
    /// in milliseconds.
    /// </summary>
    float m_timer = 0;
    /// <summary>
    /// Seconds since the last collect; CollectKitty scales it to milliseconds and compares it with
    /// moneyEarnedSettings.timeBeforePopup.
    /// </summary>
    float m_popupTimer = 0;

    bool m_showDecimals = false;

    /// <summary>
    /// While true, AddToKitty adds to the kitty without refreshing its label.
    /// </summary>
    bool m_kittyCountdown = false;

    protected override void Init()
    {  
        GameEvents.PrePause += HandlePrePause;
        // Characters 65 to 90 are 'A' to 'Z', the 26 letters used for two-letter suffixes.
        m_alphabet = Enumerable.Range(65, 26).Select(i => (char)i).ToArray();

        MarketEvents.ProductsFetched += ProductsFetched;
        EvrarioEvents.GameSettingsUpdated += GameSettingsUpdated;
        GameEvents.PrestigeReset += HandlePrestigeReset;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();

        GameEvents.PrePause -= HandlePrePause;
        MarketEvents.ProductsFetched -= ProductsFetched;
        EvrarioEvents.GameSettingsUpdated -= GameSettingsUpdated;
        GameEvents.PrestigeReset -= HandlePrestigeReset;
    }

    protected override void Start()
    {
        base.Start();
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        // Starting at the full timeout lets Update enable the collect button on its first frame if
        // the kitty already holds money.
        m_timer = settings.gameplaySettings.collectButtonTimeout / 1000;
        m_popupTimer = 0;

        // Amounts persist as decimal strings; a missing key loads as zero.
        m_kitty = new BigInteger(SaveDataManager.GetString("kitty_money", "0"));
        m_cash = new BigInteger(SaveDataManager.GetString("cash", "0"));

        if (m_piggyBankKitty == null)
        {
            m_piggyBankKitty = new BigInteger(SaveDataManager.GetString("piggy_bank_money", "0"));
        }
        m_showDecimals = settings.gameplaySettings.abShowDecimal;
        SetKittyString(m_kitty);
        SetCashString(m_cash);


        // Called directly so the multiplier and badge are set at startup, not only when a product
        // fetch completes later.
        ProductsFetched();

        GameEvents.SendKittyInitializedEvent();

        ResetJiggleButton();
    }

    protected override void Update()
    {
        base.Update();

        //Timer for CollectButton
        if (!m_collectButton.interactable && m_kitty > 0)
        {
            IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

            m_timer += Time.deltaTime;

            if (m_timer >= settings.gameplaySettings.collectButtonTimeout / 1000)
            {
                m_collectButton.interactable = true;
            }
        }

        m_popupTimer += Time.deltaTime;
    }

    void HandlePrestigeReset()
    {
        // Prestige zeroes both pools and their saved values but leaves the piggy bank alone; the
        // level restarts through LevelManager.ResetLevel.
        m_kitty = 0;
        m_cash = 0;

        SaveDataManager.SetString("kitty_money", "0");
        SaveDataManager.SetString("cash", "0");

        SetKittyString(m_kitty);
        SetCashString(m_cash);

        MonoSingleton<LevelManager>.Instance.ResetLevel();
    }

    void GameSettingsUpdated()
    {
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
        m_showDecimals = settings.gameplaySettings.abShowDecimal;
    }

    void ProductsFetched()
    {
        // Boosts compound: owning x2 and x8 gives 16, and owning all three gives 64.
        m_multiplier = 1;

        string x2Id = IdleFishingProducts.GetMultiplierX2();
        string x4Id = IdleFishingProducts.GetMultiplierX4();
        string x8Id = IdleFishingProducts.GetMultiplierX8();

        bool x2Active = ProductManager.Instance.HasPurchasedProduct(x2Id);
        bool x4Active = ProductManager.Instance.HasPurchasedProduct(x4Id);
        bool x8Active = ProductManager.Instance.HasPurchasedProduct(x8Id);

        if (x2Active) m_multiplier *= 2;
        if (x4Active) m_multiplier *= 4;
        if (x8Active) m_multiplier *= 8;

        m_multiplierBadge.SetActive(m_multiplier > 1);
        m_multiplierText.text = "x" + m_multiplier;
    }

    void SetKittyString(BigInteger amount)
    {
        // The suffix markup is sized from the label's own font size, so each label passes its
        // fontSize.
        m_kittyAmountUI.text = "$" + GetStringAmount(amount, m_kittyAmountUI.fontSize);
    }

    void SetCashString(BigInteger amount)
    {
        m_cashUI.text = "$" + GetStringAmount(amount, m_cashUI.fontSize);
    }

    public void Reset()
    {
        // The cash count-down reads m_cash when it starts, so it must start before the field is
        // zeroed; the kitty is zeroed first, so its count-down starts and ends at zero.
        StartCoroutine(CountUpCoins(m_cash, false, 0, true));
        m_kitty = 0;
        m_cash = 0;
        StartCoroutine(CountDownKitty(0, 0));
    }

    /// <summary>
    /// Keeps the leading one to three digits and appends a suffix for the remaining groups of
    /// three. Example: 1234567 has 7 digits, giving an adjuster of 2 with 1 digit left over, then
    /// 1; with decimals on this is 1.23 and suffix 'M'. 123456 leaves nothing over, so three digits
    /// are kept, the adjuster ends at 0, and the result is 123K. Amounts of three digits or fewer
    /// are returned unchanged.
    /// </summary>
    public string GetStringAmount(BigInteger amount, float fontSize = 40.0f, bool formatString = true)
    {
        string unformattedString = amount.ToString();
        string formattedString = unformattedString;
        char[] amountDigits = unformattedString.ToArray();
        if (amountDigits.Length > 3)
        {
            int denominatorAdjuster = amountDigits.Length / 3;
            int numberLeftOver = amountDigits.Length - (3 * denominatorAdjuster);
            // A digit count divisible by three keeps a full group of three and uses the next lower
            // suffix.
            if (numberLeftOver == 0)
            {
                numberLeftOver = 3;
                denominatorAdjuster = denominatorAdjuster - 1;
            }
            denominatorAdjuster -= 1;

            formattedString = unformattedString.Substring(0, numberLeftOver);
            // Decimals pad the leading part to three digits: one digit gets two decimals, two
            // digits get one, three get none.
            if (m_showDecimals)
            {
                if (numberLeftOver != 3)
                {
                    int decimalsToShow;
                    if (numberLeftOver == 1)
                    {
                        decimalsToShow = 2;
                    }
                    else
                    {
                        decimalsToShow = 1;
                    }
                    formattedString += "." + unformattedString.Substring(numberLeftOver, decimalsToShow);
                }
            }
            fontSize = fontSize * FONT_SIZE_PERCENT;
            if (denominatorAdjuster < m_denominators.Length)
            {
                if (formatString)
                {
                    formattedString += "<size=" + fontSize + ">" + m_denominators[denominatorAdjuster] + "</size>";
                }
                else
                {
                    formattedString += m_denominators[denominatorAdjuster];
                }
            }
            else
            {
                // Past 'Q' the index counts two letters from 'A': 19 to 21 digits give AA, 22 to
                // 24 give AB, and every 26 steps advance the first letter, so index 26 gives BA.
                denominatorAdjuster -= m_denominators.Length;
                int alphabetIndex = denominatorAdjuster / m_alphabet.Length;
                int secondAlphabetIndex = denominatorAdjuster - (alphabetIndex * m_alphabet.Length);
                if (formatString)
                {
                    formattedString += "<size=" + fontSize + ">" + m_alphabet[alphabetIndex].ToString() + m_alphabet[secondAlphabetIndex].ToString() + "</size>";
                }
                else
                {
                    formattedString += m_alphabet[alphabetIndex].ToString() + m_alphabet[secondAlphabetIndex].ToString();
                }
            }
        }
        return formattedString;
    }

    /// <summary>
    /// The start value is read before the first yield, so RemoveFromKitty starts this before
    /// subtracting. With COUNTDOWN_ANIM_DURATION at zero the loop is skipped, and the label jumps
    /// to the end value after the delay.
    /// </summary>
    IEnumerator CountDownKitty(BigInteger amount, float animDelay)
    {
        float timer = 0;
        BigInteger startCash = GetKittyAmount();
        BigInteger endCash = startCash - amount;

        m_cashUIKittyAnimator.PlayAnimation(ANIM_TALLYDOWN, null, 0f);

        yield return new WaitForSeconds(animDelay);

        while (timer < COUNTDOWN_ANIM_DURATION)
        {
            timer += Time.deltaTime;
            BigInteger cash = Lerp(startCash, endCash, timer / COUNTDOWN_ANIM_DURATION);
            SetKittyString(cash);
            yield return null;
        }

        SetKittyString(endCash);
    }

    /// <summary>
    /// The fraction is truncated to whole percent before the BigInteger math: start 100, end 200
    /// and delta 0.456 give 45, so the result is 145.
    /// </summary>
    public BigInteger Lerp(BigInteger start, BigInteger end, float delta)
    {
        m_delta = (int) (delta * 100);
        return start + (end - start) * m_delta / 100;
    }

    /// <summary>
    /// isDown subtracts instead of adding. Kitty updates take zero time, so only the final line
    /// runs, while cash animates over cashAnimationTime milliseconds. The final line shows the live
    /// field rather than endCash, so changes made during the animation still end up on screen.
    /// </summary>
    IEnumerator CountUpCoins(BigInteger extraCash, bool isKitty, float animDelay = 0, bool isDown = false)
    {
        float timer = 0;
        BigInteger startCash = isKitty ? GetKittyAmount() : GetCashAmount();
        BigInteger endCash = isDown ? startCash - extraCash : startCash + extraCash;

        if (animDelay > 0)
        {
            yield return new WaitForSeconds(animDelay);
        }

        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();

        float time = isKitty ? 0 : settings.gameplaySettings.cashAnimationTime / 1000.0f;
        while (timer < time)
        {
            timer += Time.deltaTime;
            BigInteger cash = Lerp(startCash, endCash, timer / time);
            SetUIString(cash, isKitty);
            yield return null;
        }

        SetUIString(isKitty ? m_kitty : m_cash, isKitty);
    }

    void SetUIString(BigInteger cash, bool isKitty)
    {
        if (isKitty)
        {
            SetKittyString(cash);
        }
        else
        {
            SetCashString(cash);
        }
    }

    /// <summary>
    /// The field changes first. Kitty animations take zero time, so the coroutine only redraws the
    /// label with the new total.
    /// </summary>
    public void AddToKitty(BigInteger amount)
    {
        m_kitty += amount;
        if (!m_kittyCountdown)
        {
            StartCoroutine(CountUpCoins(amount, true));
        }
    }

    public void RemoveFromKitty(BigInteger amount, float animDelay)
    {
        StartCoroutine(CountDownKitty(amount, animDelay));
        m_kitty -= amount;
    }

    public void AddToCash(BigInteger amount, float animDelay = 0)
    {
        // Every cash gain passes through here and is scaled by the purchased multiplier, level-up
        // rewards included. The count-up starts before m_cash grows, so it animates from the old
        // total to the new one.
        amount *= m_multiplier;
        m_coinAnim = StartCoroutine(CountUpCoins(amount, false, animDelay));

        MonoSingleton<AudioManager>.Instance.PlayOneShot(AudioClips.KITTY_TO_CASH, AudioChannels.CHANNEL_SFX, 1);

        m_cashUIKittyAmount.text = "$" + GetStringAmount(amount, m_cashUIKittyAmount.fontSize);
        m_cashUIKittyAmount.gameObject.SetActive(true);
        m_cashUIKittyAnimator.PlayAnimation(ANIM_TALLYDOWN, null, 0f);

        m_cash += amount;
        GameEvents.SendMoreCashEvent();

        // Each cash gain also gives the special-offer manager a chance to show a home-screen
        // offer.
        MonoSingleton<SpecialOfferManager>.Instance.TryShowSpecialOfferAtLocation("location_home_screen", true);
    }

    public void AddToPiggyBankKitty(BigInteger amount)
    {
        // Null, zero and negative amounts are ignored; the total is saved on every change.
        if(amount != null && amount > 0)
        {
            m_piggyBankKitty += amount;
            SaveDataManager.SetString("piggy_bank_money", m_piggyBankKitty.ToString());
        }
    }    

    public void ClearPiggyBankKitty()
    {
        m_piggyBankKitty = 0;
        SaveDataManager.SetString("piggy_bank_money", m_piggyBankKitty.ToString());
    }        
    
    public BigInteger GetPiggyBankKitty()
    {
        // Loads lazily, so callers that run before Start still see the saved total.
        if (m_piggyBankKitty == null)
        {
            m_piggyBankKitty = new BigInteger(SaveDataManager.GetString("piggy_bank_money", "0"));
        }
        return m_piggyBankKitty;
    }

    /// <summary>
    /// Does nothing when cash is short. Otherwise it cancels any running count-up and animates down
    /// from the current value. It then subtracts and credits purchasedMultiplier percent of the
    /// amount to the piggy bank, so spending 500 at 20 adds 100.
    /// </summary>
    public void SpendAmount(BigInteger amount)
    {
        if (amount <= m_cash)
        {
            if(m_coinAnim != null)
            {
                StopCoroutine(m_coinAnim);
                m_coinAnim = null;
            }
            StartCoroutine(CountUpCoins(amount, false, 0, true));

            m_cash -= amount;
            
            IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            AddToPiggyBankKitty(amount * settings.gameplaySettings.piggyBankSettings.purchasedMultiplier / 100);

            GameEvents.SendCashSpentEvent();
        }
    }

    public BigInteger GetCashAmount()
    {       
        return m_cash;
    }

    public BigInteger GetKittyAmount()
    {
        return m_kitty;
    }


    public void OnCollectKittyPressed()
    {
        // Restarting the jiggle cycle on a press delays the next jiggle by the full wait time.
        ResetJiggleButton();
        CollectKitty();
        MonoSingleton<SaveDataManager>.Instance.Save(false);
    }

    void CollectKitty()
    {
        // During the tutorial the kitty is collected at once with no popup or ad, and the tutorial
        // is told that money was collected.
        if (FTUE.IsFinished())
        {
            bool isConnected = !(Application.internetReachability == NetworkReachability.NotReachable);

            IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();
            // The popup needs a connection and at least timeBeforePopup milliseconds since the
            // last collect. Otherwise an interstitial is attempted, and the collection that
            // follows has no offer and reads m_kitty when the callback runs.
            if (isConnected && m_popupTimer * 1000 > settings.moneyEarnedSettings.timeBeforePopup)
            {
                var popup = PopupBase.ShowPopup<MoneyEarnedPopup>(MoneyEarnedPopup.PREFAB_NAME);
                popup.Init(m_kitty, CollectVidFinished);
            }
            else
            {
                MonoSingleton<AdsManager>.Instance.TryToShowInterstitial("collect_kitty", () => { CollectVidFinished("none", m_kitty); });
            }
        }
        else
        {
            CollectVidFinished("none", m_kitty);
            FTUE.NotifyTutorial(FTUE.TutorialActions.MONEY_COLLECTED);
        }
    }

    /// <summary>
    /// Cash gains collectedMoney times the offer multiplier, and AddToCash then applies the
    /// purchased one, so 100 collected with an offer of 2 and a x4 purchase adds 800. The kitty
    /// only loses collectedMoney. The button is then disabled until the timeout and both pools are
    /// saved.
    /// </summary>
    public void CollectVidFinished(string offer, BigInteger collectedMoney, int multiplier = 1)
    {
        BigInteger money = collectedMoney * multiplier;
        AddToCash(money, COLLECT_ANIM_DELAY);
        RemoveFromKitty(collectedMoney, COUNTDOWN_ANIM_DURATION);
        SetKittyString(m_kitty);
        m_timer = 0;
        m_popupTimer = 0;
        m_collectButton.interactable = false;

        SaveDataManager.SetString("kitty_money", m_kitty.ToString());
        SaveDataManager.SetString("cash", m_cash.ToString());

        List<Dispatcher.Param> analyticsParams = new List<Dispatcher.Param>();
        analyticsParams.Add(new Dispatcher.Param("bigint_amount", collectedMoney.ToString()));
        analyticsParams.Add(new Dispatcher.Param("offer", offer));
        // offer_taken is 1 only when an offer multiplier other than 1 was applied; multiplier
        // reports the purchased boost.
        analyticsParams.Add(new Dispatcher.Param("offer_taken", multiplier != 1 ? 1 : 0));
        analyticsParams.Add(new Dispatcher.Param("multiplier", m_multiplier));
        Dispatcher.SendEvent("collect_kitty", analyticsParams.ToArray());
    }

    void HandlePrePause(bool pause)
    {
        // Saving on pause keeps totals that changed since the last collect, such as kitty gains.
        if (pause && IdleFishingSaveManager.Instance != null)
        {
            if (m_kitty != null)
            {
                SaveDataManager.SetString("kitty_money", m_kitty.ToString());
            }
            if (m_cash != null)
            {
                SaveDataManager.SetString("cash", m_cash.ToString());
            }
        }
        
    }

    /// <summary>
    /// Stops the previous cycle before starting a new one, so only one jiggle loop runs at a time.
    /// </summary>
    void ResetJiggleButton()
    {
        m_collectButtonAnim.PlayAnimation(ANIM_COLLECTBUTTONDEFAULT, null, 0f);

        if (m_jiggleAnimation != null)
        {
            StopCoroutine(m_jiggleAnimation);
            m_jiggleAnimation = null;
        }          
            
        m_jiggleAnimation = StartCoroutine(JiggleCollectButton());
    }

    IEnumerator JiggleCollectButton()
    {
        IdleFishingGameSettings settings = IdleFishingGameSettingsManager.Instance.GetGameSettings();


        // Wait and shake times come from settings in milliseconds.
        yield return new WaitForSeconds(settings.gameplaySettings.collectButtonWaitTime / 1000);

        // Jiggles only after the tutorial; during it the loop still runs but stays on the default
        // animation.
        if (FTUE.IsFinished())
        {
            m_collectButtonAnim.PlayAnimation(ANIM_COLLECTJIGGLE, null, 0f);
        }

        yield return new WaitForSeconds(settings.gameplaySettings.collectButtonShakeTime / 1000);

        m_collectButtonAnim.PlayAnimation(ANIM_COLLECTBUTTONDEFAULT, null, 0f);

        // Restarts the cycle through ResetJiggleButton, so it repeats for as long as this object
        // runs it.
        ResetJiggleButton();
    }
}
