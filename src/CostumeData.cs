/*
 * Plain record for one costume: IDs, image and texture file names, unlock price or purchase code,
 * a colour array and passive IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CostumeData
{
	public string _id;
	public string _shopImg;//뽑기창용 이미지 파일
	public string _texture;//인게임용 텍스쳐 파일
	public string _name;
	public string _desc;
	public string _unlockIAPCode;
	public E.COSTUMETYPE _type;
	public float[] _rgb;
	public List<string> _passive;
	public int _unlockPrice;
}
