/*
 * Static helpers for grids stored as an ArrayList of row ArrayLists, indexed by row and then
 * column, plus random helpers. With check on, the grid getters return def for a row or column out
 * of range, and the setters do nothing. With check off, a bad index makes the ArrayList indexer
 * throw. RandomArray returns a shuffled copy and empties the list it is given.
 */
using System.Collections;
using UnityEngine;
using System;

/// <summary>
/// 公共方法
/// </summary>
public class publicMethods  {
	
	/**
	*	获取二维数组的指定值
	*	tmpAry			: 把二维的数组当作普通集合
	*	check			: 是否检查数组长度然后在去取数据
	*	def				: 当没有数据获取原本数值默认为-1
	* */
	public static int Get2AryInt(ArrayList tmpAry , int rowIndex , int colIndex , bool check , int def){
		
		// Both indexes are checked against the real lengths, so rows of different lengths are
		// handled.
		if(check){
			if(rowIndex <0 || rowIndex >= tmpAry.Count){
				return def;
			}
			ArrayList provinTmpAry = tmpAry[rowIndex] as ArrayList;
			if(colIndex < 0 || colIndex >= provinTmpAry.Count){
				return def;
			}else{
				// The stored item must be a boxed int, otherwise the cast throws.
				return (int)provinTmpAry[colIndex];
			}
		}else{
			ArrayList provinTmpAry = tmpAry[rowIndex] as ArrayList;
			return (int)provinTmpAry[colIndex];
		}
	}
      //二维数组赋值
	public static void Set2AryInt(ArrayList tmpAry , int rowIndex , int colIndex, int Value , bool check){
		// An out-of-range write is dropped quietly when check is on.
		if(check)
		{
			if(rowIndex <0 || rowIndex >= tmpAry.Count){
				return;
			}
			ArrayList a = tmpAry[rowIndex] as ArrayList;
			if(colIndex < 0 || colIndex >= a.Count){
				return;
			}else{
				a[colIndex] = Value;
			}
		}else{
			ArrayList a = tmpAry[rowIndex] as ArrayList;
			a[colIndex] = Value;
		}
	}
	
	//	获取二维数组指定的值
	public static Block Get2AryBlock(ArrayList tmpAry , int rowIndex , int colIndex , bool check , Block def ){
		
		if(check){
			if(rowIndex <0 || rowIndex >= tmpAry.Count){
				return def;
			}
			ArrayList provinTmpAry = tmpAry[rowIndex] as ArrayList;
			if(colIndex < 0 || colIndex >= provinTmpAry.Count){
				return def;
			}else{
				// A null cell comes back as null, not as def.
				return (Block)provinTmpAry[colIndex];
			}
		}else{
			ArrayList provinTmpAry = tmpAry[rowIndex] as ArrayList;
			return (Block)provinTmpAry[colIndex];
		}
	}
	
	//二维数组赋值
	public static void Set2AryBlock(ArrayList tmpAry , int rowIndex , int colIndex, Block Value , bool check){
		if(check)
		{
			if(rowIndex <0 || rowIndex >= tmpAry.Count){
				return;
			}
			ArrayList a = tmpAry[rowIndex] as ArrayList;
			if(colIndex < 0 || colIndex >= a.Count){
				return;
			}else{
				a[colIndex] = Value;
			}
		}else{
			ArrayList a = tmpAry[rowIndex] as ArrayList;
			a[colIndex] = Value;
		}
	}
		
	
	/**
	 *	打乱数组顺序
	 * */
	public static ArrayList RandomArray(ArrayList TmpAry){
		//创建一个新的数组
		ArrayList tmpAry = new ArrayList();
		//把旧的数组复制
		for(int i = TmpAry.Count ; i > 0 ; i-- ){
			//数组总数量
			int tmpIndex = TmpAry.Count;
			// Each pass takes a random item from what is left and removes it. After the loop the
			// caller's list is empty; for example [a, b, c] might come back as [c, a, b].
			int randomIndex = UnityEngine.Random.Range(0,tmpIndex);
			//添加数据tmpAry
			tmpAry.Add(TmpAry[randomIndex]);
			//在旧的数组里删除对应数据
			TmpAry.RemoveAt(randomIndex);
		}
		return tmpAry;
	}

	//获取范围内的随机数
	public static int getRandom(int min,int max){
		// The integer Random.Range leaves out its upper bound, so getRandom(2, 5) gives 2, 3 or 4,
		// and getRandom(3, 3) gives 3.
		return  min +Mathf.FloorToInt(UnityEngine.Random.Range(0,max-min));	
	}
	
}
