using System.Collections.Generic;
using Architecture;
using Background;
using CharacterManagement;
using Commands;
using Questing;
using UnityEngine;
using Zenject;

namespace Dialogue
{
	/// <summary>
	/// Binds the dialogue's assets, managers and the scene's audio manager.
	/// </summary>
	public class DialogueInstaller : MonoInstaller
	{
		[SerializeField] private InkStoryLibrary    inkStoryLibrary;
		[SerializeField] private InkManagerSettings inkManagerSettings;
		[SerializeField] private DialogueSettings   dialogueSettings;
		[SerializeField] private CharacterLibrary   characterLibrary;
		[SerializeField] private BackgroundLibrary  backgroundLibrary;
		[SerializeField] private AudioManager       audioManager;
		[SerializeField] private string             defaultLastUsedChatPlaceName;

		public override void InstallBindings()
		{
			Container.BindInstance(this.inkStoryLibrary);
			Container.BindInstance(this.inkManagerSettings);
			Container.Bind<IDialogueSettings>().FromInstance(this.dialogueSettings);
			Container.BindInstance(this.characterLibrary);
			Container.BindInstance(this.backgroundLibrary);
			Container.Bind<List<IChat>>().WithId("ActiveChatPlaces").FromInstance(new List<IChat>());
			Container.BindInstance(this.defaultLastUsedChatPlaceName).WithId("DefaultLastUsedChatPlaceName");
			Container.Bind<Architecture.ILogger>().To<DebugLogger>().AsSingle();
			Container.Bind<CommandManager>().AsSingle();
			Container.Bind<ICharacterManager>().To<CharacterManager>().AsSingle();
			Container.Bind<BackgroundManager>().AsSingle();
			Container.Bind<IAudioManager>().FromInstance(this.audioManager);
			Container.Bind<QuestManager>().AsSingle();
			Container.BindInterfacesAndSelfTo<InkManager>().AsSingle();
			Container.BindInterfacesAndSelfTo<InkBasedDialogueManager>().AsSingle();
		}
	}
}
