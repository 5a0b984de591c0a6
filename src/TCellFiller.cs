/*
 * Fillers supply cells for a TCellSelector: setup stores the selector, the base fill returns none,
 * and TCF_Line returns the field cells along a cube line from the selector's owner to its target.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TCellFiller{
    public TCellSelector selector;
    public TCellFiller(){}
    public virtual void setup(TCellSelector selector){
        this.selector = selector;
    }
    public virtual TCell[] fill(){ return new TCell[0];}
}

[System.Serializable]
public class TCF_Line : TCellFiller{
    public TCell target;
    public TCF_Line(TCell target){
        this.target = target;
    }
    public override TCell[] fill(){
        List<TCell> data = new List<TCell>();

        // Needs setup to have run first, since selector is read here.
        TCube[] line = TCube.line(this.selector.owner.cube, target.cube);
        foreach ( TCube c in line ){
            TPoint p = c.toPoint();
            data.Add( BattleMap.field.cells[p.x, p.y] );
        }

        return data.ToArray();
    }
}
