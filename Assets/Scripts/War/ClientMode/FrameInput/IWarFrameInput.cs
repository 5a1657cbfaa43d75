/*
 * Declares a war input contract: begin, rotate and end movement calls, skill and talent choices by
 * index, and Post.
 */
using UnityEngine;
using War;
using Stage;
using Skill;

namespace War.ClientMode.FrameInput
{
    public interface IWarFrameInput
    {
        void BeginMove();
        void Move(float rotate);
        void EndMove();
        void OnSkillInput(int index);
        void OnAddTalent(int index);
        void Post();
    }
}
