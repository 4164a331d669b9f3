using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Permission notice screen. Once it has been accepted, the screen forwards straight to LogoScene.
/// </summary>
public class AgreeController : MonoBehaviour {

	/// <summary>
	/// 0 means the notice has not been accepted yet. Any other value skips the screen.
	/// </summary>
	public int AgreeShow {
		get { return PlayerPrefs.GetInt("AgreeShow", 0); }
		set { PlayerPrefs.SetInt("AgreeShow" , value); }
	}

	public Text[] TipText;

	private List<string> TipString  = new List<string>();

	private void Awake() {
		// Resets the time scale in case a previous scene left the game paused.
		Time.timeScale = 1;
		// Init must run first, because TipTextSetting reads the current country code from
		// TextManager.
		TextManager.Instance.Init ();
		TipTextSetting ();
		// A returning player is sent on from Awake, before this screen is ever shown.
		if (AgreeShow != 0) {
			OnClick_Yes ();
		}
	}

	public void OnClick_Yes() {
		// Stored before the scene load, so the notice is shown only until it is accepted.
		AgreeShow = 1;
		Singleton<GameSceneManager>.Instance.LoadScene ("LogoScene");
	}

	public void OnClick_No(){
		Application.Quit ();
	}

	/// <summary>
	/// Fills TipString with the notice text for a three-letter country code. Every case adds the
	/// same 11 lines in the same order, so each TipText slot shows the same item in every language.
	/// </summary>
	void TipGetCountryText(string CountryCode)
	{
		// Cleared so that a second call replaces the lines instead of appending to them.
		TipString.Clear ();
		switch (CountryCode)
		{
		case "CHN":
			TipString.Add ("[智能手机应用限制指南]");
			TipString.Add ("当使用应用程式要求权限，提供以下服务。");
			TipString.Add ("强制访问");
			TipString.Add ("照片，媒体和文件：");
			TipString.Add ("它是用来存储游戏数据。");
			TipString.Add ("外部存储读取，写入：");
			TipString.Add ("您需要设置了各种在游戏中和游戏中使用的图像，而超高速缓存");
			TipString.Add ("检索呼叫状态，地址簿：");
			TipString.Add ("创建广告跟踪分析令牌和接收推送");
			TipString.Add ("处理意见：");
			TipString.Add ("查询捍卫游戏的核计划。");
			break;

		case "DEU":
			TipString.Add ("[Smartphone App Einschränkungen Guide]");
			TipString.Add ("Wenn die App bittet um die Berechtigung die folgenden Dienstleistungen zur Verfügung zu stellen.");
			TipString.Add ("Mandatory Access");
			TipString.Add ("Fotos, Medien und Dateien:");
			TipString.Add ("Es wird verwendet, Spieldaten zu speichern.");
			TipString.Add ("Externer Speicher lesen, schreiben:");
			TipString.Add ("Sie müssen eine Vielzahl von Bildern im Spiel und das Spiel, und den Cache-Speicher verwendet einzurichten");
			TipString.Add ("Rufen Sie Anrufstatus, Adressbuch:");
			TipString.Add ("Erstellen Sie ein Token für Ad-Tracking-Analyse und erhalten Push");
			TipString.Add ("Process Views:");
			TipString.Add ("Abfragen des Spiels Atomprogramm zu verteidigen.");
			break;

		case "ESP" :
			TipString.Add ("[Smartphone Guía restricciones de la aplicación]");
			TipString.Add ("Cuando se utiliza la aplicación solicita permiso para ofrecer los siguientes servicios.");
			TipString.Add ("Acceso obligatorio");
			TipString.Add ("Fotos, medios de comunicación y archivos:");
			TipString.Add ("Se utiliza para almacenar los datos del juego.");
			TipString.Add ("Lectura de almacenamiento externo, escriba:");
			TipString.Add ("Es necesario configurar una variedad de imágenes que se utilizan en el juego y el juego, y el almacenamiento de caché");
			TipString.Add ("Recuperar el estado de llamadas, libreta de direcciones:");
			TipString.Add ("Crear un token para el análisis de seguimiento de anuncios y recibir impulso");
			TipString.Add ("Proceso Vistas:");
			TipString.Add ("Consultas para defender el programa nuclear del juego.");
			break;

		case "FRA" :
			TipString.Add ("[Restrictions app Smartphone Guide]");
			TipString.Add ("Lorsque vous utilisez l'application demande l'autorisation de fournir les services suivants.");
			TipString.Add ("Accès obligatoire");
			TipString.Add ("Photos, médias et fichiers:");
			TipString.Add ("Il est utilisé pour stocker des données de jeu.");
			TipString.Add ("Lecture de stockage externe, écrire:");
			TipString.Add ("Vous devez configurer une variété d'images utilisées dans le jeu et le jeu, et le stockage du cache");
			TipString.Add ("Récupérer l'état des appels, carnet d'adresses:");
			TipString.Add ("Créer un jeton pour l'analyse de suivi des annonces et recevoir poussée");
			TipString.Add ("Vues du processus:");
			TipString.Add ("Requêtes pour défendre le programme nucléaire du jeu.");
			break;

		case "IDN" :
			TipString.Add ("[Smartphone pembatasan aplikasi Panduan]");
			TipString.Add ("Bila menggunakan aplikasi meminta izin untuk menyediakan layanan berikut.");
			TipString.Add ("Akses mandatory");
			TipString.Add ("Foto, media, dan file:");
			TipString.Add ("Hal ini digunakan untuk menyimpan data game.");
			TipString.Add ("Penyimpanan eksternal membaca, menulis:");
			TipString.Add ("Anda perlu menyiapkan berbagai gambar yang digunakan dalam permainan dan permainan, dan penyimpanan tembolok");
			TipString.Add ("Mengambil status panggilan, buku alamat:");
			TipString.Add ("Buat tanda untuk analisis pelacakan iklan dan menerima dorongan");
			TipString.Add ("Proses Views:");
			TipString.Add ("Query untuk mempertahankan program nuklir permainan.");
			break;

		case "IND" :
			TipString.Add ("[स्मार्टफोन ऐप्स प्रतिबंध गाइड]");
			TipString.Add ("एप्लिकेशन का उपयोग करते समय निम्न सेवाएं उपलब्ध कराने का अनुरोध कर रहा है।");
			TipString.Add ("अनिवार्य पहुँच");
			TipString.Add ("तस्वीरें, मीडिया, और फ़ाइलें:");
			TipString.Add ("यह खेल डेटा स्टोर किया जाता है।");
			TipString.Add ("बाह्य भंडारण पढ़ने, लिखने:");
			TipString.Add ("आप खेल और खेल में इस्तेमाल छवियों की एक किस्म है, और कैश भंडारण सेट करने की आवश्यकता");
			TipString.Add ("कॉल की स्थिति, पता पुस्तिका प्राप्त करें:");
			TipString.Add ("विज्ञापन ट्रैकिंग विश्लेषण के लिए एक टोकन बनाएं और पुश प्राप्त");
			TipString.Add ("प्रक्रिया दृश्य:");
			TipString.Add ("प्रश्नों खेल के परमाणु कार्यक्रम की रक्षा के लिए।");
			break;
		case "ITA" :
			TipString.Add ("[Guida limitazioni dell'app Smartphone]");
			TipString.Add ("Quando si utilizza l'app richiede l'autorizzazione a fornire i seguenti servizi.");
			TipString.Add ("Accesso obbligatorio");
			TipString.Add ("Foto, media e file:");
			TipString.Add ("E 'utilizzato per memorizzare i dati di gioco.");
			TipString.Add ("Leggi Storage esterno, scrivere:");
			TipString.Add ("È necessario impostare una serie di immagini utilizzate nel gioco e il gioco, e la memoria cache");
			TipString.Add ("Recuperare lo stato della chiamata, rubrica:");
			TipString.Add ("Creare un token per l'analisi ad tracciamento e ricevere spinta");
			TipString.Add ("Processo Visualizzazioni:");
			TipString.Add ("Le query per difendere il programma nucleare del gioco.");
			break;

		case "JPN" :
			TipString.Add ("[スマートフォンアプリアクセス権限案内]");
			TipString.Add ("アプリ利用時下記のようなサービスを提供するために、アクセス許可を要求しています。");
			TipString.Add ("必須アクセス権");
			TipString.Add ("写真、メディア、ファイル：");
			TipString.Add ("ゲームデータを保存するために使用されます。");
			TipString.Add ("外部ストレージ読み込み、書き込み：");
			TipString.Add ("ゲームの画像の使用やゲームの各種設定やキャッシュ保存のために必要があります");
			TipString.Add ("電話の状態読み込み、アドレス帳：");
			TipString.Add ("広告トラッキング分析とプッシュ受信のためのトグンを作成します");
			TipString.Add ("プロセスの照会：");
			TipString.Add ("ゲームの核プログラムの防衛のために照会します。");
			break;

		case "KOR" :
			TipString.Add ("[ 스마트폰앱 접근권한 안내 ]");
			TipString.Add ("앱 이용 시 아래와 같은 서비스를 제공하기 위해 접근 권한을 요청하고 있습니다.");
			TipString.Add ("::::: 필수 접근 권한 :::::");
			TipString.Add ("사진,미디어, 파일:");
			TipString.Add ("게임데이터를 저장하기 위해 사용 됩니다.");
			TipString.Add ("외부저장소 읽기, 기록:");
			TipString.Add ("게임의 이미지 사용 및 게임의 각종 설정과 캐시 저장을 위해 필요 합니다");
			TipString.Add ("전화상태 읽어오기, 주소록 :");
			TipString.Add ("광고 트래킹 분석과 푸시수신을 위한 토근을 생성 합니다");
			TipString.Add ("프로세스 조회 :");
			TipString.Add ("게임핵 프로그램 방어를 위해 조회 합니다.");
			break;

		case "PRT" :
			TipString.Add ("[Smartphone Guia restrições do app]");
			TipString.Add ("Ao usar o aplicativo está solicitando permissão para fornecer os seguintes serviços.");
			TipString.Add ("Acesso obrigatório");
			TipString.Add ("Fotos, mídia e arquivos:");
			TipString.Add ("Ele é usado para armazenar dados do jogo.");
			TipString.Add ("Leitura de armazenamento externo, escreva:");
			TipString.Add ("Você precisará configurar uma variedade de imagens usadas no jogo e do jogo, e o armazenamento de cache");
			TipString.Add ("Recuperar o status de chamadas, agenda de endereços:");
			TipString.Add ("Criar um token para análise de monitoramento de anúncios e receber impulso");
			TipString.Add ("Processo Visualizações:");
			TipString.Add ("Consultas para defender o programa nuclear do jogo.");
			break;

		case "RUS" :
			TipString.Add ("[Смартфон Руководство ограничения приложений]");
			TipString.Add ("При использовании приложения запрашивает разрешение на предоставление следующих услуг.");
			TipString.Add ("Обязательный доступ");
			TipString.Add ("Фотографии, средства массовой информации и файлы:");
			TipString.Add ("Он используется для хранения данных игры.");
			TipString.Add ("Внешнее чтение хранение, запись:");
			TipString.Add ("Вам нужно настроить множество изображений, используемых в игре и в игре, и кэш-память");
			TipString.Add ("Получение статуса вызова, адресная книга:");
			TipString.Add ("Создать маркер для анализа отслеживания объявлений и получить толчок");
			TipString.Add ("Процесс Просмотров:");
			TipString.Add ("Запросы на защиту ядерной программы игры.");
			break;

		case "THA" :
			TipString.Add ("[มาร์ทโฟนคู่มือ จำกัด ของแอป]");
			TipString.Add ("เมื่อใช้ app จะขออนุญาตเพื่อให้บริการต่อไป");
			TipString.Add ("การเข้าถึงบังคับ");
			TipString.Add ("ภาพถ่าย, สื่อและไฟล์:");
			TipString.Add ("มันถูกใช้ในการจัดเก็บข้อมูลเกม");
			TipString.Add ("อ่านจัดเก็บข้อมูลภายนอกเขียน:");
			TipString.Add ("คุณจำเป็นต้องตั้งค่าความหลากหลายของภาพที่ใช้ในการเล่นเกมและการเล่นเกมและการจัดเก็บแคช");
			TipString.Add ("เรียกดูสถานะโทรสมุดที่อยู่:");
			TipString.Add ("สร้างโทเค็นสำหรับการวิเคราะห์ติดตามการโฆษณาและได้รับการผลักดัน");
			TipString.Add ("กระบวนการชม:");
			TipString.Add ("คำสั่งที่จะปกป้องโครงการนิวเคลียร์ของเกม");
			break;

		case "TUR" :
			TipString.Add ("[Smartphone uygulama kısıtlamaları Kılavuzu]");
			TipString.Add ("Uygulamayı kullanırken aşağıdaki hizmetleri sağlamak için izin istiyor.");
			TipString.Add ("zorunlu erişim");
			TipString.Add ("Fotoğraflar, medya ve dosyaları:");
			TipString.Add ("Oyun verileri depolamak için kullanılır.");
			TipString.Add ("Harici depolama okuma, yazma:");
			TipString.Add ("Oyunun ve oyunda kullanılan görüntülerin çeşitli ve önbellek depolama kurmak gerekir");
			TipString.Add ("Çağrı durumunu, adres defteri Al:");
			TipString.Add ("Reklam izleme analiz için bir belirteç oluşturma ve zorlamasını alacak");
			TipString.Add ("Süreç Görüntüleme:");
			TipString.Add ("Sorgular oyunun nükleer programını savunmak için.");
			break;

		case "TWN" :
			TipString.Add ("[智能手機應用限制指南]");
			TipString.Add ("當使用應用程式要求權限，提供以下服務。");
			TipString.Add ("強制訪問");
			TipString.Add ("照片，媒體和文件：");
			TipString.Add ("它是用來存儲遊戲數據。");
			TipString.Add ("外部存儲讀取，寫入：");
			TipString.Add ("您需要設置了各種在遊戲中和遊戲中使用的圖像，而超高速緩存");
			TipString.Add ("檢索呼叫狀態，地址簿：");
			TipString.Add ("創建廣告跟踪分析令牌和接收推送");
			TipString.Add ("處理意見：");
			TipString.Add ("查詢捍衛遊戲的核計劃。");
			break;

		// The order of the case labels does not matter in a C# switch. "VNM" below still matches
		// its own case, and only codes with no label use this English text.
		default :
			TipString.Add ("[Guide to smartphone app access right]");
			TipString.Add ("When using the app, we ask for access to provide the following services.");
			TipString.Add ("Required access rights");
			TipString.Add ("Photo, media, file:");
			TipString.Add ("Used to store game data.");
			TipString.Add ("External storage read, write:");
			TipString.Add ("It is necessary to use image of game and various settings and cache of game");
			TipString.Add ("Read Phone Status, Address Book:");
			TipString.Add ("Generate tokens for ad tracking analysis and push receiving");
			TipString.Add ("Process View:");
			TipString.Add ("The game is viewed for defense of the nuclear program.");
			break;

		case "VNM" :
			TipString.Add ("[Smartphone Hướng dẫn hạn chế ứng dụng]");
			TipString.Add ("Khi sử dụng các ứng dụng đang yêu cầu sự cho phép để cung cấp các dịch vụ sau.");
			TipString.Add ("Truy cập bắt buộc");
			TipString.Add ("Ảnh, phương tiện truyền thông, và các tập tin:");
			TipString.Add ("Nó được sử dụng để lưu trữ dữ liệu game.");
			TipString.Add ("Lưu trữ đọc bên ngoài, viết:");
			TipString.Add ("Bạn cần phải thiết lập một loạt các hình ảnh được sử dụng trong các trò chơi và các trò chơi, và lưu trữ bộ nhớ cache");
			TipString.Add ("Lấy trạng thái cuộc gọi, sổ địa chỉ:");
			TipString.Add ("Tạo một mã thông báo để phân tích theo dõi quảng cáo và nhận push");
			TipString.Add ("Quá trình xem:");
			TipString.Add ("Truy vấn để bảo vệ chương trình hạt nhân của trò chơi.");
			break;
		}
	}

	/// <summary>
	/// TipText must have no more entries than the 11 lines added, or TipString[i] throws. Extra
	/// lines beyond TipText.Length are not shown.
	/// </summary>
	void TipTextSetting()
	{
		Debug.Log (TextManager.Instance.CurrentContryCode);
		TipGetCountryText (TextManager.Instance.CurrentContryCode);

		for (int i = 0; i < TipText.Length; i++) {
			TipText [i].text = TipString [i];
		}
	}
}
