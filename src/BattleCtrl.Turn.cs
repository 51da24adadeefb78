/*
 * Runs the battle's entry and turn sequence as coroutines on BattleCtrl. They bring the player's
 * character onto the field, show both sides' stat cards and trait panels, lay out four move cards
 * and play one round of attacks. BattleFlow picks who strikes first, then runs galAttack and
 * galDamage for each side in turn, checks galhp and Ehp for a knockout, and otherwise advances
 * turn and refills gp. When anime is 0 the waits are longer and the enemy's panels are built.
 * Otherwise the waits are short and a sent-out message is shown in their place.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public partial class BattleCtrl : MonoBehaviour {
	/// <summary>
	/// Waits, fills the name, level and status text, then spawns model "gal"+galID and jumps it
	/// into place. The sound comes from galData[galID,5]: 0 plays zun1, 1 plays zun2, and any other
	/// value plays zun3.
	/// </summary>
	private IEnumerator chaJump() {
		if(anime==0){
			yield return new WaitForSeconds(1.5f);
		}
		else{
			yield return new WaitForSeconds(0.1f);
		}
		nameCom.text=GManager.instance.galName[GManager.instance.Language,galID];
		if(sinka!=0){
			nameCom.text+="★";
		}
		LvCom.text="Lv."+galLv.ToString();
		statusCom.text=galhp+"/"+galhpMax+"\n　"+gp+"/"+gpMax+"\n \n";
		string n="gal"+galID;
		btlCha=Instantiate(ResourceManager.instance.gal[n],new Vector3(-8f,-5f,-11f),Quaternion.identity);
		btlChaAnim=btlCha.GetComponent<Animator>();
		// A zero-length DORotate turns the model at once. The jump and the scale both last 0.5 s,
		// so the model shrinks to 0.8 while it lands.
		btlCha.transform.DORotate(new Vector3(0f,180f,0f),0f);
		btlCha.transform.DOJump(new Vector3(-2.9f,0.3f,-5.5f),1f,1,0.5f).SetEase(Ease.Linear);
		btlCha.transform.DOScale(Vector3.one*0.8f,0.5f).SetEase(Ease.Linear);
		switch(GManager.instance.galData[galID,5]){
			case 0:
				SeManager.seManager.PlaySE(SEType.zun1);
				break;
			case 1:
				SeManager.seManager.PlaySE(SEType.zun2);
				break;
			default:
				SeManager.seManager.PlaySE(SEType.zun3);
				break;
		}
	}
	private IEnumerator toumes() {
		TextMeshProUGUI t1,t2;
		if(anime==0){
			Estatus=Instantiate(ResourceManager.instance.Bcard,canvas.transform);
			Estatus.GetComponent<RectTransform>().anchoredPosition=new Vector2(655f,170f);
			TextMeshProUGUI t=Estatus.transform.Find("BstatusT").GetComponent<TextMeshProUGUI>();
			// An enemy whose zukan entry is 0 shows question marks. An evolved enemy (Esinka
			// nonzero) shows its three stats plus 3, 2 and 3.
			if(GManager.instance.zukan[EgalID]==0){
				t.text="？\n？\n？";
			}
			else if(Esinka==0){
				t.text=GManager.instance.galData[EgalID,1]+"\n"+GManager.instance.galData[EgalID,2]+"\n"+GManager.instance.galData[EgalID,3];
			}
			else{
				t.text=(GManager.instance.galData[EgalID,1]+3)+"\n"+(GManager.instance.galData[EgalID,2]+2)+"\n"+(GManager.instance.galData[EgalID,3]+3);
			}
			Estatus.GetComponent<RectTransform>().DOAnchorPosX(570f,0.5f);
		}
		Bstatus=Instantiate(ResourceManager.instance.Bcard,canvas.transform);
		Bstatus.GetComponent<RectTransform>().anchoredPosition=new Vector2(-655f,130f);
		// The multiplier comes from Item[11]+1, with 3 raised to 4, so Item[11] values 0, 1 and 2
		// give 1, 2 and 4. For example, party value 2 with Item[11]=2 adds 8 to each shown stat.
		int hosei=(GManager.instance.Item[11]+1);
		if(hosei==3){
			hosei=4;
		}
		TextMeshProUGUI tt=Bstatus.transform.Find("BstatusT").GetComponent<TextMeshProUGUI>();
		if(sinka==0){
			tt.text=(GManager.instance.galData[galID,1]+((GManager.instance.party[selectMember,11])*hosei))+"\n"+(GManager.instance.galData[galID,2]+((GManager.instance.party[selectMember,11])*hosei))+"\n"+(GManager.instance.galData[galID,3]+((GManager.instance.party[selectMember,11])*hosei));
		}
		else{
			tt.text=(GManager.instance.galData[galID,1]+3+((GManager.instance.party[selectMember,11])*hosei))+"\n"+(GManager.instance.galData[galID,2]+2+((GManager.instance.party[selectMember,11])*hosei))+"\n"+(GManager.instance.galData[galID,3]+3+((GManager.instance.party[selectMember,11])*hosei));
		}
		Bstatus.GetComponent<RectTransform>().DOAnchorPosX(-570f,0.5f);
		// tokusei[0] is the template. tokusei[1] keeps the player's trait panel and tokusei[2] the
		// enemy's. Both slide from y 400 to 300.
		ResourceManager.instance.tokusei[1]=Instantiate(ResourceManager.instance.tokusei[0],canvas.transform);
		ResourceManager.instance.tokusei[1].GetComponent<RectTransform>().anchoredPosition=new Vector2(-200f,400f);
		t1=ResourceManager.instance.tokusei[1].transform.Find("tokuT").GetComponent<TextMeshProUGUI>();
		t2=ResourceManager.instance.tokusei[1].transform.Find("tokutlT").GetComponent<TextMeshProUGUI>();
		t1.text=GManager.instance.TokuseiS[GManager.instance.Language,GManager.instance.galData[galID,4]];
		t2.text=GManager.instance.Tokusei[GManager.instance.Language,GManager.instance.galData[galID,4]];
		ResourceManager.instance.tokusei[1].GetComponent<RectTransform>().DOAnchorPosY(300f,0.5f);
		if(anime==0){
			ResourceManager.instance.tokusei[2]=Instantiate(ResourceManager.instance.tokusei[0],canvas.transform);
			ResourceManager.instance.tokusei[2].GetComponent<RectTransform>().anchoredPosition=new Vector2(200f,400f);
			t1=ResourceManager.instance.tokusei[2].transform.Find("tokuT").GetComponent<TextMeshProUGUI>();
			t2=ResourceManager.instance.tokusei[2].transform.Find("tokutlT").GetComponent<TextMeshProUGUI>();
			if(GManager.instance.zukan[EgalID]==0){
				t1.text="？？？";
				t2.text="???";
			}
			else{
				t1.text=GManager.instance.TokuseiS[GManager.instance.Language,GManager.instance.galData[EgalID,4]];
				t2.text=GManager.instance.Tokusei[GManager.instance.Language,GManager.instance.galData[EgalID,4]];
			}
			ResourceManager.instance.tokusei[2].GetComponent<RectTransform>().DOAnchorPosY(300f,0.5f);
		}
		// Languages 2 and 3 share one text, and any other Language value shows no message.
		if(anime==1){
			switch(GManager.instance.Language){
				case 0:
					ViewDamage(playerName+"は"+GManager.instance.galName[GManager.instance.Language,galID]+"を繰り出した！");
					break;
				case 1:
					ViewDamage(playerName+"sent out"+GManager.instance.galName[GManager.instance.Language,galID]+"!");
					break;
				case 2:
					ViewDamage(playerName+"派出了"+GManager.instance.galName[GManager.instance.Language,galID]+"！");
					break;
				case 3:
					ViewDamage(playerName+"派出了"+GManager.instance.galName[GManager.instance.Language,galID]+"！");
					break;
				case 4:
					ViewDamage(playerName+"는 "+GManager.instance.galName[GManager.instance.Language,galID]+"를 내보냈다!");
					break;


			}
		}if(anime==0){
			yield return new WaitForSeconds(1.0f); 
		}
		else{
		yield return new WaitForSeconds(0.5f); 
		}
	}
	/// <summary>
	/// Builds ObjCard[1..4] from waza[0..3] at the bottom of the screen and slides them up to y
	/// -270. Each card's sprite is chosen by the move's wazaData column 3.
	/// </summary>
	private IEnumerator cardhyo() {
		if(anime==0){
			yield return new WaitForSeconds(2.5f); 
		}
		else{
			yield return new WaitForSeconds(0.1f); 
		}
		cardchk=1;
		for(int i=1;i<=4;i++){
			ObjCard[i]=Instantiate(ResourceManager.instance.cardPrefab,canvas.transform);
			ObjCard[i].GetComponent<RectTransform>().anchoredPosition=new Vector2(0f,-380f);
			TextMeshProUGUI t2=ObjCard[i].transform.Find("BCsetu").GetComponent<TextMeshProUGUI>();
			TextMeshProUGUI t3=ObjCard[i].transform.Find("BCtitle").GetComponent<TextMeshProUGUI>();
			TextMeshProUGUI t4=ObjCard[i].transform.Find("BCgp").GetComponent<TextMeshProUGUI>();
			TextMeshProUGUI t5=ObjCard[i].transform.Find("BCacc").GetComponent<TextMeshProUGUI>();
			Image image=ObjCard[i].GetComponent<Image>();
			string cardS="card"+GManager.instance.wazaData[waza[i-1],3];
			image.sprite=ResourceManager.instance.card[cardS];
			// Effectiveness marks appear only for an enemy with a nonzero zukan entry. bairituK
			// sets bairitu from the move's type against the enemy's type: 2 gives a red ◎ and 0.5
			// a blue △. The move name is appended to t3 later, so the mark leads the title.
			if(GManager.instance.zukan[EgalID]!=0){
				bairituK(GManager.instance.wazaData[waza[i-1],0],GManager.instance.galData[EgalID,11]);
				if(bairitu==2){
					t3.text="<color=#FF0000>◎</color>";
				}
				else if(bairitu==0.5f){
					t3.text="<color=#0000FF>△</color>";
				}
			}
			t4.text=GManager.instance.wazaData[waza[i-1],1].ToString();
			// Shown accuracy starts from wazaData column 2. A move matching the player's own type
			// gets +10 capped at 100, so 95 becomes 100. If bairitu against the player's type is
			// 0.5, 10 is taken off with no floor. Traits 24 and 33 give +10, capped, to card type
			// 9.
			int a=GManager.instance.wazaData[waza[i-1],2];
			bairituK(GManager.instance.wazaData[waza[i-1],0],GManager.instance.galData[galID,11]);
			if(GManager.instance.wazaData[waza[i-1],0]==GManager.instance.galData[galID,11]){
				a+=10;
				if(a>100){
					a=100;
				}
				t5.text="<color=#FF0000>"+a+"</color>";
			}
			else if(bairitu==0.5f){
				a-=10;
				t5.text="<color=#0000FF>"+a+"</color>";
			}
			else{
				if((GManager.instance.galData[galID,4]==24||GManager.instance.galData[galID,4]==33)){
					if(GManager.instance.wazaData[waza[i-1],3]==9){
						a+=10;
						if(a>100){
							a=100;
						}
						t5.text="<color=#FF0000>"+a+"</color>";
					}
					else{
						t5.text=""+a;
					}
				}
				else{
					t5.text=""+a;
				}
			}
			t3.text+=GManager.instance.waza[waza[i-1],GManager.instance.Language];
			t2.text=GManager.instance.wazaS[waza[i-1],GManager.instance.Language];
			ObjCard[i].GetComponent<RectTransform>().DOAnchorPosY(-270f, 0.3f);
		}
		cardchk=0;
	}
	/// <summary>
	/// hyo 0 spreads the cards to x -320, -100, 120 and 340, picks the BGM and puts the cursor on
	/// the first card. hyo 1 drops the cards out of view. Any other hyo restores idle animations
	/// and raises the cards again.
	/// </summary>
	private IEnumerator cardkuba(int hyo) {
		if(hyo==0){
			if(anime==0){
				yield return new WaitForSeconds(3f); 
			}
			else{
				yield return new WaitForSeconds(0.5f); 
			}
			float x=-320f;
			for(int i=1;i<=4;i++){
				ObjCard[i].GetComponent<RectTransform>().DOAnchorPosX(x, 0.5f);
				x+=220;
			}
			// The lege track plays only for EgalID 48 or 49 when trainerId is 0.
			if(EgalID==48||EgalID==49){
				if(trainerId==0){
					SoundManager.soundManager.PlayBgm(BGMType.lege);
				}
				else{
					SoundManager.soundManager.PlayBgm(BGMType.None);
				}
			}
			else{
				SoundManager.soundManager.PlayBgm(BGMType.None);
			}

			GManager.instance.keyOk=0;
			curAnim.Play("cur2");
			GManager.instance.CurX=-320f;
			transform.DOLocalMove(new Vector3(GManager.instance.CurX, -145f, 0f), 0.2f);
		}
		else if(hyo==1){
			yield return new WaitForSeconds(0.1f); 
			for(int i=1;i<=4;i++){
				ObjCard[i].GetComponent<RectTransform>().DOAnchorPosY(-480f, 0.3f);
			}
			if(menu==0){
				curAnim.Play("empty");
			}
		}
		else{
			yield return new WaitForSeconds(0.1f); 
			string anim;
			// Checked in order: izyo[4] wins with suffix -6, then any of izyo[1..3] gives -5, else
			// -1.
			if(izyo[4]>0){
				anim="gal"+galID+"-6";
			}
			else if(izyo[1]>0||izyo[2]>0||izyo[3]>0){
				anim="gal"+galID+"-5";
			}
			else{
				anim="gal"+galID+"-1";
			}
			if(btlChaAnim!=null){
				btlChaAnim.Play(anim);
			}
			if(Eizyo[4]>0){
				anim="gal"+EgalID+"-6";
			}
			else if(Eizyo[1]>0||Eizyo[2]>0||Eizyo[3]>0){
				anim="gal"+EgalID+"-5";
			}
			else{
				anim="gal"+EgalID+"-1";
			}
			if(btlEneAnim!=null){
				btlEneAnim.Play(anim);
			}
			for(int i=1;i<=4;i++){
				ObjCard[i].GetComponent<RectTransform>().DOAnchorPosY(-270f, 0.3f);
			}
			curAnim.Play("cur2");
			GManager.instance.keyOk=0;
		}
	}
	/// <summary>
	/// On turn 0, trait 3 makes its owner go first, and the player's trait is checked first.
	/// Otherwise the third stat plus bonuses is compared and ties go to the player. For example, an
	/// ally at 10+2=12 against an enemy at 12 strikes first.
	/// </summary>
	private IEnumerator BattleFlow() {
		int attacker;
		int defender;
		if(turn == 0 && GManager.instance.galData[galID,4]==3){
			EffectManager.effectManager.Effect(13,0);
			attacker=0;
			defender=1;
		}
		else if(turn == 0 && GManager.instance.galData[EgalID,4]==3){
			EffectManager.effectManager.Effect(13,1);
			attacker=1;
			defender=0;
		}
		else{
			int allyAttack = GManager.instance.galData[galID,3] + GManager.instance.party[selectMember,11];
			int EnemyAttack = GManager.instance.galData[EgalID,3];
			if(sinka==1){
				allyAttack += 3;
			}
			if(Esinka==1){
				EnemyAttack += 3;
			}
			if(allyAttack >= EnemyAttack){
				attacker = 0;
				defender = 1;
			}
			else{
				attacker = 1;
				defender = 0;
			}
		}
		// attacker and defender always hold opposite sides (0 = player, 1 = enemy), so each
		// exchange is one side hitting and the other taking it.
		yield return StartCoroutine(galAttack(attacker));
		statusCom.text=galhp+"/"+galhpMax+"\n　"+gp+"/"+gpMax+"\n \n";
		yield return StartCoroutine(galDamage(defender));
		statusCom.text=galhp+"/"+galhpMax+"\n　"+gp+"/"+gpMax+"\n \n";
		// galhp is checked before Ehp, so if both reach 0 the result is battleWait(2).
		if(galhp==0){
			yield return StartCoroutine(battleWait(2));
		}
		else if(Ehp==0){
			yield return StartCoroutine(battleWait(1));
		}
		else{
			// When both survive, sides swap for the second strike, and poisonDam runs before the
			// knockout checks.
			yield return StartCoroutine(battleWait(0));
			if(attacker == 0){
				attacker = 1;
				defender = 0;
			}
			else{
				attacker = 0;
				defender = 1;
			}
			yield return StartCoroutine(galAttack(attacker));
			yield return StartCoroutine(galDamage(defender));
			yield return StartCoroutine(poisonDam());
			if(galhp==0){
				yield return StartCoroutine(battleWait(2));
			}
			else if(Ehp==0){
				yield return StartCoroutine(battleWait(1));
			}
			else{
				// gpMax grows by 1+Item[12] and gp by 2+Item[12], then gp is capped. With
				// Item[12]=0, gp 3/5 becomes 5/6.
				turn++;
				gpMax+=(1+GManager.instance.Item[12]);
				gp+=(2+GManager.instance.Item[12]);
				if(gp>gpMax){
					gp=gpMax;
				}
				slGp.maxValue=gpMax;
				slGp.value=gp;
				statusCom.text=galhp+"/"+galhpMax+"\n　"+gp+"/"+gpMax+"\n \n";
				zyoutaiHyo(1);
				yield return StartCoroutine(cardkuba(2));
				GManager.instance.CurX=-320f;
				transform.DOLocalMove(new Vector3(GManager.instance.CurX, -145f, 0f), 0.2f);
				// Resetting selectKekka to 0 leaves the first card selected for the next turn,
				// matching the cursor at x -320.
				GManager.instance.selectKekka=0;
			}
		}
		// talkEnd runs only when gameState has left "battle" by the end of the flow.
		if(GManager.instance.gameState!="battle"){
			talkEnd();
		}
	}
	/// <summary>
	/// hiritu is 0 to 7 because the integer Random.Range excludes its maximum, so the status hit
	/// below lands 1 time in 8.
	/// </summary>
	private IEnumerator galAttack(int hyo) {
		yield return new WaitForSeconds(0.5f); 
		string anim;
		int hiritu=Random.Range(0,8);
		switch(hyo){
			case 0:
				// An enemy with trait 5 can raise izyo[3] on the player before the strike. Player
				// traits 1, 12 and 21 block this, and so does player type 1.
				if(GManager.instance.galData[galID,4]!=1&&GManager.instance.galData[galID,4]!=12&&GManager.instance.galData[galID,4]!=21){
					if(GManager.instance.galData[EgalID,4]==5){
						if(hiritu==0){
							if(GManager.instance.galData[galID,11]!=1){
								izyo[3]++;
								EffectManager.effectManager.Effect(19,1);
								EffectManager.effectManager.Effect(8,hyo);
							}
						}
					}
				}
				// While izyo[0], izyo[2] or izyo[3] is positive, only the -3 animation plays and
				// no gp is spent. While izyo[4] is positive, nothing plays at all.
				if(izyo[0]>0||izyo[2]>0||izyo[3]>0){
					anim="gal"+galID+"-3";
					btlChaAnim.Play(anim);
				}
				else if(izyo[4]<=0){
					// gp is spent only for a real move. selectKekka 99 (a pass) attacks without
					// paying.
					if(GManager.instance.selectKekka!=99){
						SeManager.seManager.PlaySE(SEType.zun1);
						anim="gal"+galID+"-2";
						btlChaAnim.Play(anim);
						Instantiate(FxRing,new Vector3(-2.9f,3f,-5.5f),transform.rotation);
						// The cost is read from waza[selectKekka], so selectKekka must lie from 0
						// to 3 here.
						gp-=GManager.instance.wazaData[waza[GManager.instance.selectKekka],1];
						slGp.value=gp;
					}
				}
				break;
			case 1:
				if(GManager.instance.galData[EgalID,4]!=1&&GManager.instance.galData[EgalID,4]!=12&&GManager.instance.galData[EgalID,4]!=21){
					if(GManager.instance.galData[galID,4]==5){
						if(hiritu==0){
							if(GManager.instance.galData[EgalID,11]!=1){
								Eizyo[3]++;
								EffectManager.effectManager.Effect(19,0);
								EffectManager.effectManager.Effect(8,hyo);
							}
						}
					}
				}
				if(Eizyo[0]>0||Eizyo[2]>0||Eizyo[3]>0){
					anim="gal"+EgalID+"-3";
					btlEneAnim.Play(anim);
				}
				else if(Eizyo[4]<=0){
					SeManager.seManager.PlaySE(SEType.zun2);
					anim="gal"+EgalID+"-2";
					btlEneAnim.Play(anim);
					Instantiate(FxRing,new Vector3(3.5f,3f,-4.5f),transform.rotation);
				}
				break;
		}
	}
}
