/*
 * Drives one character's branching dialogue with the player. A DialogueCard holds the current
 * line, a voice and response texts, each bound to a handler method here. Choosing a response runs
 * its handler, which usually sets the next card. Handlers also change the character's relationship
 * with the player, give weapons and tasks, start quests or move money, and that relationship
 * decides which card ResetCard builds for the next talk. StartConversation and EndConversation
 * bracket a talk, preparing and releasing the ped and running an optional one-shot callback at the
 * end. Most branches finish through Cancel, which ends the talk, awards speech and rebuilds the
 * card.
 */
using System;
using System.Linq;
using GTA;
using GTA.Native;

namespace Zalnovel
{
    public class ConversationComponent : ComponentBase
    {
        private FOPersonBase person;
        private DialogueCard _card;
        /// <summary>
        /// The intro line and first response are picked once in the constructor. Every later
        /// INTRO_Normal reuses them, so a returning stranger hears the same opener.
        /// </summary>
        private string introPiece;
        private string firstResponse;
        private FirstMeetContext firstConvoContext;
        private bool _headedHome;
        /// <summary>
        /// Set by AbortConvo and cleared by OnConversationStart, so it stays true between an abort
        /// and the next start.
        /// </summary>
        protected bool _abortingConvo;
        private bool _hasMetPlayer;
        /// <summary>
        /// Set only by the StartConversation overload that takes a callback; EndConversation runs
        /// it and then sets it back to null.
        /// </summary>
        private BetaNewChoice endCallback;
        protected bool _inConversation;
        /// <summary>
        /// Only PaidPartnership sets this, to true, and nothing here clears it, so after one
        /// payment Base_Partnership skips its speech check for good.
        /// </summary>
        private bool _paid;

        public FOPersonBase Person
        {
            get { return person; }
        }

        public DialogueCard Card
        {
            get { return _card; }
        }

        /// <summary>
        /// The field initializer runs once per component, so every Annoy_PullWeapon on this
        /// character hands a human ped the same weapon.
        /// </summary>
        private WeaponHash randomWeapon = ChaosWeapon.GetRandomWeapon();
        /// <summary>
        /// Starts true. Annoy_PullWeapon sets it false, and Partnership, Base_Partnership and
        /// ReturnToNormalFromPissed set it back to true.
        /// </summary>
        protected bool _canInterruptCurrentCard = true;
        /// <summary>
        /// The text of two extra choices on the failed-partnership card, whose handler is
        /// BlankChoice, so those choices show this string and do nothing.
        /// </summary>
        public string blankResponse = "";

        public ConversationComponent(FOPersonBase person) : base(person)
        {
            this.person = person;
            introPiece = DialogueDatabase.GenerateCustomizedIntro(person);
            firstResponse = Shortcuts.GetRandom(DialogueDatabase.HiNPCHowRU());
            // If the customized intro already names the character, the player's first response is
            // re-picked from the overload that takes the person.
            if (introPiece.Contains(person.Flavor.FirstName))
            {
                firstResponse = Shortcuts.GetRandom(DialogueDatabase.HiNPCHowRU(person));
            }
            // The greeting context comes from the ped's earlier encounter: CaughtStealing opens
            // with the robbery card, and any other value opens with the normal intro.
            firstConvoContext = Core.Preperson.TryGetContextOfGreet(person.Ped);
            _card = new DialogueCard(person);
            if (firstConvoContext == FirstMeetContext.CaughtStealing)
            {
                INTRO_WitnessedRobbery();
                return;
            }
            INTRO_Normal();
        }

        public bool HeadedHome
        {
            get { return _headedHome; }
        }

        private void GoHomeLol()
        {
            SendPersonHome();
            Cancel();
        }

        private void SendPersonHome()
        {
            FOVehicleBase drunkcar = null;
            // Takes the first drunk car within 400 units of the ped that has a free membership
            // slot; null entries are skipped.
            if (Core.Sp.DrunkCars.Count > 0)
            {
                for (int i = 0; i < Core.Sp.DrunkCars.Count; i++)
                {
                    FOVehicleBase candidate = Core.Sp.DrunkCars.Keys.ElementAt(i);
                    if (candidate != null)
                    {
                        if (candidate.Vehicle.Position.DistanceTo(person.Ped.Position) < 400f && candidate.Membership.MembershipSlotAvailable())
                        {
                            drunkcar = candidate;
                            break;
                        }
                    }
                }
            }
            // With no suitable car, a new Crusader is spawned and added to DrunkCars under its
            // vehicle handle, so later calls can reuse it.
            if (drunkcar == null)
            {
                drunkcar = new FOVehicle(VehicleHash.Crusader, true, 3, false);
                Core.Sp.DrunkCars.Add(drunkcar, drunkcar.Vehicle.Handle);
            }
            drunkcar.Membership.InviteNewMember(person);
            _headedHome = true;
            UI.Notify("A vehicle is on its way to take " + person.Flavor.Name + " home.");
            // FormerBodyguard has no case of its own in ResetCard, so the next talk with this
            // character falls back to the normal intro.
            person.Relations.SetNewRelationship(Relationship.FormerBodyguard);
        }

        /// <summary>
        /// Contexts other than the two listed leave the current card as it is.
        /// </summary>
        public void SetCardTo(FirstMeetContext context)
        {
            switch (context)
            {
                case FirstMeetContext.NormalFriendlyIntroduction:
                    INTRO_Normal();
                    break;
                case FirstMeetContext.CaughtStealing:
                    INTRO_WitnessedRobbery();
                    break;
            }
        }

        private void INTRO_Normal()
        {
            // Four responses follow the intro line: the first response leads to Base_Friendly, the
            // quest line to Base_Quest, the question line to Partnership, and the troll line to
            // Annoy_PullWeapon.
            _card.Set(introPiece, VoiceReaction.CHAT_STATE, firstResponse ?? "",
                      new Choice(Base_Friendly), Shortcuts.GetRandom(DialogueDatabase.IWantQuest),
                      new Choice(Base_Quest), Shortcuts.GetRandom(DialogueDatabase.IHaveQuestion),
                      new Choice(Partnership), Shortcuts.GetRandom(DialogueDatabase.ITrollYou), new Choice(Annoy_PullWeapon));
        }

        private void INTRO_WitnessedRobbery()
        {
            // Being seen stealing makes the character an enemy before any response is picked, so
            // aborting here leaves the Enemy card for the next talk.
            person.Relations.SetNewRelationship(Relationship.Enemy);
            _card.Set("Hey! I saw you take that!", VoiceReaction.GENERIC_FRIGHTENED_HIGH, "Fuck.. I'm sorry.", new Choice(SorryWontCutIt),
             "Yeah?  What're you going to do about it?", new Choice(Annoy_PullWeapon),
             "Kifflom.", new Choice(Kifflom), "How about I pay you some gold and you look the other way?", new Choice(GoldLol));
        }

        private void GoldLol()
        {
            _card.Set("Gold?  I don't want gold.  You got money?", VoiceReaction.GENERIC_CURSE_MED, "Err.. 'gold', as a metaphor for 'riches'.", new Choice(ButRealGold));
        }

        private void ButRealGold()
        {
            // The speech check runs when this card is built, not when the player chooses. At
            // speech 60 the second response leads to Partnership; at 59 it leads to
            // Failed_WhatTheFuck.
            _card.Set("So it ain't real gold.  Its just 'imaginary' gold.", VoiceReaction.GENERIC_INSULT_MED, "It isn't literal -gold-.  What I'm offering is worth its equivalent weight in gold.  Moron.", new Choice(Annoy_PullWeapon), "[SPEECH:60] Gold, well, no.  A couple hundred USD, maybe.", Core.PlayerData.Speech >= 60 ? new Choice(Partnership) : new Choice(Failed_WhatTheFuck));
        }

        private void SorryWontCutIt()
        {
            _card.Set("Sorry won't cut it.  The cops are already on their way.  Goodbye.", VoiceReaction.DYING_HELP, "Fine.  So be it.", new Choice(Cancel));
            // The wanted level is only raised from zero to one; a higher level stays as it is.
            if (Game.Player.WantedLevel < 1)
            {
                Game.Player.WantedLevel = 1;
            }
        }

        public bool IsAbortingConvo
        {
            get { return _abortingConvo; }
        }

        /// <summary>
        /// The aborting flag is set before EndConversation runs, so handlers fired during the end
        /// already see it. The next conversation's start clears it.
        /// </summary>
        public void AbortConvo(bool reset)
        {
            _abortingConvo = true;
            EndConversation();
            if (reset)
            {
                ResetCard();
            }
        }

        public bool CanInterruptCurrentCard
        {
            get { return _canInterruptCurrentCard; }
            set { _canInterruptCurrentCard = value; }
        }

        public bool HasMetPlayer
        {
            get { return _hasMetPlayer; }
            set { _hasMetPlayer = value; }
        }

        private void OnConversationStart()
        {
            _abortingConvo = false;
            // The ped is prepared with the voice of whatever card is current when the talk starts.
            person.PedPlus.PreparePedForConvo(_card.StoredVoice);
        }

        private void OnConversationEnd()
        {
            // Any conversation that ends marks the character as having met the player, whether or
            // not it was aborted.
            _hasMetPlayer = true;
            person.PedPlus.PedEndConvo();
        }

        public void Dialogue(int choice)
        {
            DialogueArgs args = new DialogueArgs();
            Function.Call(unchecked((Hash)0xB8BEC0CA6F0EDB0F), person.Ped);
            // The chosen handler runs before the voice line, so the ped speaks with the voice of
            // the card that handler left behind.
            Choice chosen = Card.PerformChoice(person, choice);
            if (chosen != null)
            {
                args.CurrentChoice = chosen;
            }

            person.PedPlus.Speak(_card.StoredVoice);
        }

        public void StartConversation()
        {
            Function.Call(unchecked((Hash)0xB8BEC0CA6F0EDB0F), person.Ped);
            _inConversation = true;
            // The global player conversation is only claimed when none is active, so starting a
            // second talk does not replace the first.
            if (Core.Dialogue.InConversation == false)
            {
                Core.Dialogue.SetPlayerConversation(person, true);
            }

            OnConversationStart();
        }

        /// <summary>
        /// The stored callback runs once, at the next EndConversation, which clears it.
        /// </summary>
        public void StartConversation(BetaNewChoice storeChoice)
        {
            // A callback stored earlier and not yet run is overwritten here.
            endCallback = storeChoice;
            Function.Call(unchecked((Hash)0xB8BEC0CA6F0EDB0F), person.Ped);
            _inConversation = true;
            if (Core.Dialogue.InConversation == false)
            {
                Core.Dialogue.SetPlayerConversation(person, true);
            }

            OnConversationStart();
        }

        public void EndConversation()
        {
            Function.Call(unchecked((Hash)0xB8BEC0CA6F0EDB0F), person.Ped);
            _inConversation = false;
            // The end hook runs before the callback, so the callback sees _inConversation false
            // and _hasMetPlayer true. Any callback it stores through StartConversation is then
            // cleared by the next line.
            OnConversationEnd();
            if (endCallback != null)
            {
                endCallback(this, new BetaDialogueChoiceCardArgs());
                endCallback = null;
            }
        }

        public bool InConversation
        {
            get { return _inConversation; }
        }

        public void ResetCard()
        {
            // Builds the card for the next talk from the current relationship.
            switch (person.Relations.RelationshipWithPlayer)
            {
                case Relationship.Enemy:
                    // The apology leads to Base_Friendly, which does not change the relationship
                    // itself.
                    _card.Set("The fuck do you want?", VoiceReaction.CHAT_STATE, "Look, sorry about that.", new Choice(Base_Friendly));
                    return;
                case Relationship.Stranger:
                    INTRO_Normal();
                    return;
                case Relationship.Bodyguard:
                    // A bodyguard's options lead to Kifflom, to Cancel, or to GoHomeLol, which
                    // dismisses the character.
                    _card.Set(DialogueDatabase.GenerateCustomizedHelloAgain(person), VoiceReaction.CHAT_STATE, "We need to discuss your tactics. (NYI)", new Choice(Kifflom),
                    "You're gonna need to suit up.  Take this.", new Choice(Cancel),
                    "Your work is done here, " + person.Flavor.FirstName + ".  I'll call you when I need you again.", new Choice(GoHomeLol));
                    return;
                case Relationship.Questgiver:
                    _card.Set(DialogueDatabase.GenerateCustomizedHelloAgain(person) +
                              "Is it done?", VoiceReaction.CHAT_STATE, "Not yet.", new Choice(Cancel));
                    return;
                // Any relationship without its own case, FormerBodyguard included, gets the normal
                // intro.
                default:
                    INTRO_Normal();
                    return;
            }
        }

        private void Menu()
        {
            // A menu return plays a response line and then rebuilds the card from the
            // relationship, as at the start of a new talk.
            person.PedPlus.Speak(VoiceReaction.CHAT_RESP);
            ResetCard();
        }

        /// <summary>
        /// Each cancel gives one speech point, then resets the card from the relationship. That
        /// reset happens here, since AbortConvo(false) does not reset the card.
        /// </summary>
        public void Cancel()
        {
            Core.PlayerData.IncreaseSpeech(1);
            AbortConvo(false);
            ResetCard();
        }

        private void CancelWithReset()
        {
            // Gives the same result as Cancel, because AbortConvo(true) resets the card itself.
            Core.PlayerData.IncreaseSpeech(1);
            AbortConvo(true);
        }

        private void Empty()
        {
        }

        private void Base_Friendly()
        {
            _card.SetSpeakerString(Shortcuts.GetRandom(DialogueStrings.SPEAKER_genericAgree));
            // Responses lead to Sub_Friendly, to Kifflom, or to Base_Partnership, where the speech
            // check happens.
            _card.Set(Shortcuts.GetRandom(DialogueStrings.SPEAKER_genericAgree), VoiceReaction.CHAT_RESP, Shortcuts.GetRandom(DialogueStrings.PLAYER_conversation),
            new Choice(Sub_Friendly),
            "I'm looking to shape up my life.  Where should I start?", new Choice(Kifflom),
            "[SPEECH: 50] Let's ally up.", new Choice(Base_Partnership));
        }

        private void Sub_Friendly()
        {
            _card.Set("Yeah.", VoiceReaction.CHAT_STATE, "Yep. See ya.", new Choice(CancelWithReset));
        }

        private void Annoy_PullWeapon()
        {
            // Makes the character an enemy and clears its tasks first, so the aim task below is
            // the one that runs. Interrupting the card is then blocked until a handler allows it
            // again.
            person.Relations.SetNewRelationship(Relationship.Enemy);

            person.Ped.Task.ClearAllImmediately();
            CanInterruptCurrentCard = false;
            // Human peds get the component's stored random weapon; other peds get grenades.
            if (person.Ped.IsHuman)
            {
                person.Ped.Weapons.Give(randomWeapon, 999, true, true);
            }
            else
            {
                person.Ped.Weapons.Give(WeaponHash.Grenade, 999, true, true);
            }

            person.Ped.Task.AimAt(Game.Player.Character, 523232);
            _card.Set(Shortcuts.GetRandom(DialogueStrings.uWannaSayThatAgain), VoiceReaction.GENERIC_INSULT_MED, "You heard me loud and clear.", new Choice(PissOff),
            "Okay, okay.  That was stupid of me, sorry.", new Choice(ReturnToNormalFromPissed),
            "[SPEECH: 50] How about we channel that anger into something useful?", new Choice(Base_Partnership));
        }

        /// <summary>
        /// An enemy, as Annoy_PullWeapon leaves the character, goes back to Stranger, stops aiming
        /// and can be interrupted again.
        /// </summary>
        private void ReturnToNormalFromPissed()
        {
            if (person.Relations.RelationshipWithPlayer == Relationship.Enemy)
            {
                CanInterruptCurrentCard = true;
                person.Relations.SetNewRelationship(Relationship.Stranger);
                person.Ped.Task.StandStill(999999);
            }

            person.Convo.Card.Set("Alright then.  Just don't waste my time.", VoiceReaction.GENERIC_INSULT_MED, "Glad we can agree.", new Choice(Base_Friendly), "Whatever, I gotta go.", new Choice(Cancel));
        }

        /// <summary>
        /// Always returns the same text; the relation argument is not used.
        /// </summary>
        private string ResetAllianceFrom(Relationship relation)
        {
            return "Pfft.  Whatever.";
        }

        private void Annoy_Shocked()
        {
            // The speech value in the label is read when this card is built. The apology leads to
            // Empty, which leaves this card in place.
            _card.Set("What the hell is wrong with you?", VoiceReaction.GENERIC_SHOCKED_MED, "Hey... I'm sorry, I didn't mean anything.", new Choice(Empty),
            "[SPEECH: 50](" + Core.PlayerData.Speech.ToString() + ")  I got a better idea.  Let's ally up.", new Choice(Base_Partnership));
        }

        private void Kifflom()
        {
            _card.Set("Kifflom, of course!", VoiceReaction.KIFFLOM_GREET, "Thank you.  I've got another question.", new Choice(Menu), Shortcuts.GetRandom(DialogueStrings.PLAYER_kthxbai), new Choice(Cancel));
        }

        /// <summary>
        /// Always succeeds, with no speech or payment check. Unlike Base_Partnership, it clears the
        /// ped's tasks and leaves the blip as it is.
        /// </summary>
        private void Partnership()
        {
            CanInterruptCurrentCard = true;
            person.Ped.Task.ClearAll();
            person.Relations.SetNewRelationship(Relationship.Bodyguard);
            Audio.PlayGUISound(GUISound.HACKING_SUCCESS);
            _card.GenericCancel("[SUCCESS] Thanks for being reasonable.  Let's go.", VoiceReaction.GENERIC_THANKS, "Ok", new Choice(Cancel));
            Core.Audio.Play(AudioType.SmallVictory);
            person.SetEssential(true);
        }

        private void Base_Help()
        {
            _card.SetSpeakerString("And that is?");
            _card.Set("And that is?", VoiceReaction.APOLOGY_NO_TROUBLE, "I used to be an adventurer like you.", new Choice(Dragonborn));
        }

        private void Dragonborn()
        {
            // The ped stands still for 4000 ms, then reacts and flees from the player.
            // Script.Wait(8000) holds this script for 8 seconds before the talk is cancelled.
            TaskSequence seq = new TaskSequence();
            seq.AddTask.StandStill(4000);
            seq.AddTask.ReactAndFlee(Game.Player.Character);
            seq.Close();
            Core.Audio.PlayCustomSound(CustomSound.Arrow);
            person.Ped.Task.PerformSequence(seq);
            Script.Wait(8000);
            Cancel();
            ResetCard();
            ResetCard();
        }

        private void Failed_WhatTheFuck()
        {
            Audio.PlayGUISound(GUISound.HACKING_CLICK_BAD);
            _card.Set("[FAILED] " + Shortcuts.GetRandom(DialogueStrings.Disgusted), VoiceReaction.RELOADING, "Bye.", new Choice(Cancel));
        }

        private void Base_Serious_NotLikely()
        {
            // The card is set before the relationship changes, and the ped is then given a phone
            // task of 100000 ms along with a frightened line.
            _card.Set("Fuck off.", VoiceReaction.GENERIC_WAR_CRY, "Fine.", new Choice(Cancel));
            person.Relations.SetNewRelationship(Relationship.Enemy);
            person.Ped.Task.UseMobilePhone(100000);
            person.PedPlus.Speak(VoiceReaction.GENERIC_FRIGHTENED_HIGH);
        }

        private void CallCops()
        {
        }

        private void CancelIndefinite()
        {
            person.Relations.SetNewRelationship(Relationship.Enemy);
            // The only response leads to Cancel. With the relationship now Enemy, the next talk
            // opens with the Enemy card.
            _card.Set("I've got nothing more to say to you.", VoiceReaction.GENERIC_INSULT_HIGH, "Okay.", new Choice(Cancel));
        }

        // Assassination
        private void AssassinationStart()
        {
            person.PedPlus.Speak(VoiceReaction.GENERIC_THANKS);
            Card.Set("How far are you willing to travel?  More pay the further.", VoiceReaction.CHAT_STATE, "Not far.", new Choice(AssassinationShort), "Wherever you need.", new Choice(AssassinationFar));
        }

        private void AssassinationShort()
        {
            person.PedPlus.Speak(VoiceReaction.GENERIC_THANKS);
            person.Relations.SetNewRelationship(Relationship.Questgiver);
            // After Cancel rebuilds the Questgiver card, the Set below replaces it with a plain
            // "Is it done?" card that has no greeting.
            person.Questgiver.Start(true, false);
            Cancel();
            Card.Set("Is it done?", VoiceReaction.CHAT_STATE, "Not yet.", new Choice(Cancel));
        }

        private void AssassinationFar()
        {
            person.PedPlus.Speak(VoiceReaction.GENERIC_THANKS);
            person.Relations.SetNewRelationship(Relationship.Questgiver);
            // The only difference from AssassinationShort is true as the second argument to
            // Questgiver.Start.
            person.Questgiver.Start(true, true);
            Cancel();
            Card.Set("Is it done?", VoiceReaction.CHAT_STATE, "Not yet.", new Choice(Cancel));
        }

        private void GenerateRaceQuest()
        {
            Menu();
        }

        private void Base_Quest()
        {
            // Only one quest branch is offered, leading to AssassinationStart.
            Card.Set(Shortcuts.GetRandom(DialogueStrings.SPEAKER_YeahIMightHaveSomeWork), VoiceReaction.BLOCKED_GENERIC, "I've got a particular set of skills. (Assassination)", new Choice(AssassinationStart));
        }

        public void Base_Partnership()
        {
            // Fails only when speech is below 50 and no payment was made. Speech 49 unpaid shows
            // the decline card, with an offer leading to ReluctantPartnership and "Get lost" to
            // CancelIndefinite; speech 50 or a payment succeeds.
            if (Core.PlayerData.Speech < 50 && _paid == false)
            {
                Audio.PlayGUISound(GUISound.HACKING_FAILURE);
                _card.Set("[FAILED] " + Shortcuts.GetRandom(DialogueStrings.PartnershipDecline), VoiceReaction.GENERIC_INSULT_MED,
                Shortcuts.GetRandom(DialogueStrings.Offer5000), new Choice(ReluctantPartnership), "Get lost.", new Choice(CancelIndefinite));
            }
            else
            {
                CanInterruptCurrentCard = true;
                person.Relations.SetNewRelationship(Relationship.Bodyguard);
                _card.GenericCancel("[SUCCESS] Thanks for being reasonable.  Let's go.", VoiceReaction.GENERIC_THANKS, "Ok", new Choice(Cancel));
                Audio.PlayGUISound(GUISound.HACKING_SUCCESS);
                Core.Audio.Play(AudioType.SmallVictory);
                person.SetEssential(true);
                // The blip is only recolored when it is active; an inactive blip keeps its state.
                if (person.Blip.Active)
                {
                    person.Blip.IsFlashing = false;
                    person.Blip.SetColor(BlipColor.Green);
                }
            }
        }

        private void Annoyed_GetLost()
        {
            _card.Set(Shortcuts.GetRandom(DialogueStrings.PermanentFuckoff), VoiceReaction.GENERIC_INSULT_HIGH, "Bye.", new Choice(Cancel));
            person.Relations.SetNewRelationship(Relationship.Enemy);
        }

        private void Partnership_Failed()
        {
            Audio.PlayGUISound(GUISound.HACKING_FAILURE);
            // The first response leads to ReluctantPartnership and the second to Cancel.
            _card.Set("No.  Fuck off while you have the chance.", VoiceReaction.SHOUT_THREATEN_PED, "Can we ally up at least?", new Choice(ReluctantPartnership), "hayyy (Speech +10)", new Choice(Cancel), blankResponse, new Choice(BlankChoice), blankResponse, new Choice(BlankChoice));
        }

        public void BlankChoice()
        {
        }

        public void Graybeards()
        {
            // Besides the enemy relationship, the ped joins the Enemies group and attacks. After
            // Cancel, ResetCard builds the Enemy card.
            person.Relations.SetNewRelationship(Relationship.Enemy);
            person.PedPlus.Speak(VoiceReaction.GENERIC_INSULT_MED);
            person.Ped.RelationshipGroup = Relation.Enemies;
            person.Ped.Task.FightAgainst(Game.Player.Character);
            Cancel();
            ResetCard();
        }

        protected override void OnUpdate()
        {
        }

        public void PissOff()
        {
            // Cancel ends the talk before the attack task is given, so FightAgainst is the last
            // task set here.
            person.Relations.SetNewRelationship(Relationship.Enemy);
            Cancel();
            ResetCard();
            if (person.Ped.IsHuman)
            {
                person.PedPlus.Speak(VoiceReaction.GENERIC_WAR_CRY);
            }
            else
            {
                // Non-human peds get two notifications naming their kind from PedToString, shown
                // lowercased in the first one.
                string speaker = Shortcuts.PedToString(person.Ped);
                UI.Notify("Lucky for you, " + speaker.ToLower() + "s cannot throw grenades.  However, let it be known that you have");
                UI.Notify("angered The " + speaker + " God, and he will be arriving to deal with you at a future time.");
            }

            person.Ped.Task.FightAgainst(Game.Player.Character);
        }

        /// <summary>
        /// A player who cannot afford the payment gets the failed card. Otherwise the payment is
        /// taken before _paid is set, so Base_Partnership always takes the success branch here.
        /// </summary>
        public void PaidPartnership()
        {
            if (Game.Player.Money < 20000)
            {
                Failed_WhatTheFuck();
                return;
            }
            ReceivePayment(20000);
            _paid = true;
            Base_Partnership();
        }

        public void ReluctantPartnership()
        {
            // Paying leads to PaidPartnership, which checks for $20,000 first; "never mind" leads
            // to Menu.
            _card.Set(Shortcuts.GetRandom(DialogueStrings.NotEnoughMoney), VoiceReaction.GENERIC_INSULT_MED, "You've got yourself a deal.  [Pay $20,000]", new Choice(PaidPartnership), "You know what, never mind.", new Choice(Menu));
        }

        public void ReceivePayment(int amount)
        {
            // Money moves with no balance check here: a player with 25000 paying 20000 keeps 5000,
            // and the ped gains 20000.
            Game.Player.Money = Game.Player.Money - amount;
            person.Ped.Money = person.Ped.Money + amount;
        }

        public void BeOffended()
        {
        }
    }
}
